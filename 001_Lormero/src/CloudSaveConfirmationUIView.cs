/*
 * Cloud-save confirmation dialog that overlay clicks cannot close. Awake binds each button once to
 * a closure that reads its callback field, so Setup can swap callbacks and description per use;
 * Setup must run before a button is clicked.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CloudSaveConfirmationUIView : OverlayedCloseableUI
{
	[SerializeField] private TextMeshProUGUI descriptionText;
	[SerializeField] private Button confirmButton;
	[SerializeField] private Button cancelButton;

	private Action confirmCallback;
	private Action cancelCallback;

	protected override bool EnableOverlayClose => false;

	protected override void Awake()
	{
		base.Awake();
		confirmButton.onClick.AddListener(() =>
		{
			confirmCallback();
		});
		cancelButton.onClick.AddListener(() =>
		{
			cancelCallback();
		});
	}

	public void Setup(string description, Action confirmCallback, Action cancelCallback)
	{
		this.cancelCallback = cancelCallback;
		this.confirmCallback = confirmCallback;
		descriptionText.text = description;
	}
}
