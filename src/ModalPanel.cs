using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The trump dialogue: four suit buttons. A tap runs that suit's action and closes the panel; the
/// buttons' own listeners set in the scene (SelectRung.RungSelected) run first.
/// </summary>
public class ModalPanel : MonoBehaviour
{
	public Button clubButton;
	public Button spadeButton;
	public Button diamondButton;
	public Button heartButton;
	public GameObject modalPanelObject;

	private static ModalPanel modalPanel;

	public static ModalPanel Instance()
	{
		if (!modalPanel)
		{
			modalPanel = FindObjectOfType(typeof(ModalPanel)) as ModalPanel;
			if (!modalPanel)
				Debug.LogError("There needs to be one active ModalPanel script on a GameObject in your scene.");
		}
		return modalPanel;
	}

	public void Choice(UnityAction club, UnityAction spade, UnityAction diamond, UnityAction heart)
	{
		modalPanelObject.SetActive(true);
		SetButton(clubButton, club);
		SetButton(spadeButton, spade);
		SetButton(diamondButton, diamond);
		SetButton(heartButton, heart);
	}

	void SetButton(Button button, UnityAction action)
	{
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(action);
		button.onClick.AddListener(ClosePanel);
	}

	void ClosePanel()
	{
		modalPanelObject.SetActive(false);
	}
}
