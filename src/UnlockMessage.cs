/*
 * A pop-up that slides its first child from startPosition to the origin when enabled and shows a
 * title, icon and label. After four seconds it slides back and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockMessage : MonoBehaviour {

	private RectTransform rectTransform;

	[SerializeField] private Vector3 startPosition;
	[SerializeField] private Text title;
	[SerializeField] private Image icon;
	[SerializeField] private Text messageType;

	void OnEnable()
	{
		// The child's RectTransform is cached on first enable; Hide uses the same reference for
		// the exit tween.
		if (rectTransform==null)
		{
			rectTransform = transform.GetChild(0).GetComponent<RectTransform>();
		}
		rectTransform.localPosition = startPosition;
		LeanTween.move(rectTransform, new Vector3(0, 0, 0), 0.5f).setEase(LeanTweenType.easeInOutBack);
	}

	public void Show(string _title, Sprite _icon, string type = "Achievement Unlocked")
	{
		gameObject.SetActive(true);
		title.text = _title;
		icon.sprite = _icon;
		messageType.text = type;
		StartCoroutine (Hide ());
	}

	IEnumerator Hide()
	{
		yield return new WaitForSeconds (4f);
		LeanTween.move(rectTransform, startPosition, 0.5f).setEase(LeanTweenType.easeInOutBack);
		yield return new WaitForSeconds (0.5f);
		Exit ();
	}

	public void Exit()
	{
		// Can also be called directly to dismiss the message before its timer ends.
		StopAllCoroutines ();
		Destroy (gameObject);
	}


}
