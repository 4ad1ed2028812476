/*
 * Cloud-save window exposing cloud and local save info panels; overlay clicks do not close it, and
 * Awake clears CloseEverythingOnTop after base setup.
 */
using UnityEngine;

public class CloudSaveUIView : OverlayedCloseableUI
{
	[SerializeField] private CloudSaveInfoUIView cloudSaveInfo;
	[SerializeField] private CloudSaveInfoUIView localSaveInfo;

	public CloudSaveInfoUIView CloudSaveInfo => cloudSaveInfo;
	public CloudSaveInfoUIView LocalSaveInfo => localSaveInfo;

	protected override bool EnableOverlayClose => false;

	protected override void Awake()
	{
		base.Awake();
		CloseEverythingOnTop = false;
	}
}
