/*
 * Chooses the starting locale. A value saved under the CurrentLocale player preference is used as
 * is; otherwise the device system language is mapped to a locale code, with English as the
 * fallback. Nothing is saved here, so without a stored preference the detection runs again on
 * every call.
 */
using DraviBex.Localization;
using UnityEngine;

namespace Submarines
{
	public class SubmarinesLocalizationData : LocalizationData
	{
		private const string DefaultLanguage = "en_US"; 
		
	    protected override void ChooseCurrentLocale()
	    {
	        // The sentinel default marks a missing key, and a stored value equal to it is treated
	        // the same way.
	        var locale = PlayerPrefs.GetString("CurrentLocale", "IsNotSet");
	        if (locale == "IsNotSet")
	        {
	            switch(Application.systemLanguage)
	            {
	                // All three Chinese variants map to zh_CN, and Catalan shares es_ES with
	                // Spanish; for example, a Catalan device with no saved preference starts in
	                // es_ES.
	                case SystemLanguage.Chinese:
	                    CurrentLocale = "zh_CN";
	                    break;
	                case SystemLanguage.English:
	                    CurrentLocale =  DefaultLanguage;
	                    break;
	                case SystemLanguage.French:
	                    CurrentLocale =  "fr_FR";
	                    break;
	                case SystemLanguage.German:
	                    CurrentLocale =  "de_DE";
	                    break;
	                case SystemLanguage.Japanese:
	                    CurrentLocale =  "ja_JP";
	                    break;
	                case SystemLanguage.Korean:
	                    CurrentLocale = "ko_KR";
	                    break;
	                case SystemLanguage.Portuguese:
	                    CurrentLocale =  "pt_BR";
	                    break;
	                case SystemLanguage.Russian:
	                    CurrentLocale =  "ru_RU";
	                    break;
	                case SystemLanguage.Spanish:
	                case SystemLanguage.Catalan:
	                    CurrentLocale =  "es_ES";
	                    break;
	                case SystemLanguage.ChineseSimplified:
	                    CurrentLocale = "zh_CN";
	                    break;
	                case SystemLanguage.ChineseTraditional:
	                    CurrentLocale = "zh_CN"; 
	                    break;
	                case SystemLanguage.Italian: 
	                    CurrentLocale = "it_IT";
	                    break;
	                // Unknown and any unlisted language, such as Dutch, fall back to en_US.
	                case SystemLanguage.Unknown:
	                default:
	                    CurrentLocale =  DefaultLanguage;
	                    break;
	            }
	        }
	        else
	        {
	            CurrentLocale = locale;
	        }
	    }
	}
}
