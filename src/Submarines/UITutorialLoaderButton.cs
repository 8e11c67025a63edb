/*
 * Button that additively loads the scene named after the serialized tutorial type. It is clickable
 * only while the tutorial module reports that tutorial as completed.
 */
using DraviBex.SharedLogic;
using UnityDI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Submarines
{
	[RequireComponent(typeof(Button))]
	public partial class UITutorialLoaderButton : MonoBehaviour
	{
		[SerializeField]
		private DraviBex.SharedLogic.Modules.TutorialType _tutorialId;
		[Dependency]
		private DraviBex.SharedLogic.Modules.TutorialModule _tutorialModule;
		private Button _button;

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
			_button = GetComponent<Button>();
			_button.onClick.AddListener(LoadTutorial);
		}

		private void OnEnable()
		{
			// Rechecked on every enable, so the state follows progress made while the button was
			// hidden.
			_button.interactable = _tutorialModule.IsTutorialCompleted(_tutorialId.ToString());
		}

		private void LoadTutorial()
		{
			// Disabled before loading so repeated clicks cannot load the scene more than once.
			_button.interactable = false;
			SceneManager.LoadScene(_tutorialId.ToString(), LoadSceneMode.Additive);
		}
	}
}
