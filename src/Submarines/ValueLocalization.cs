/*
 * Converts metric values for display when the current locale is en_US, and returns them unchanged
 * for any other locale. The locale is read again on every call.
 */
using UnityEngine;
using DraviBex.Localization;
using UnityDI;

namespace Submarines
{
    public static class ValueLocalization 
    {
        const float FOOT = 0.3048f;
        const float LONGTON = 1.01605f;

        public static float SetLenght(float value)
        {
            string currentLang = ContainerHolder.Container.Resolve<ILocalization>().CurrentLocale;
            float res = value;
            if (currentLang == "en_US")
            {
                // Metres to feet: 10 becomes about 32.81.
                res = value / FOOT;
            }
            else
            {
                res = value;
            }
            return res;
        }

        public static float SetMass(float value)
        {
            string currentLang = ContainerHolder.Container.Resolve<ILocalization>().CurrentLocale;
            float res = value;
            if (currentLang == "en_US")
            {
                // Tonnes to long tons, since one long ton is 1.01605 tonnes: 10 becomes about
                // 9.84.
                res = value / LONGTON;
            }
            else
            {
                res = value;
            }
            return res;
        }
    }
}
