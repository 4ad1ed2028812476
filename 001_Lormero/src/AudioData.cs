/*
 * Asset that stores the game's audio clips, assigned in the Unity inspector, and exposes each clip
 * through a read-only property so other code can read the clips but not reassign them.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioData : ScriptableObject
{
	/// <summary>
	/// Pool of background tracks; MusicModel picks one at random each time the previous track
	/// stops.
	/// </summary>
	[SerializeField]
	private AudioClip[] musics = default;
	[SerializeField]
	private AudioClip upgradeClick = default;
	[SerializeField]
	private AudioClip buttonClick = default;
	[SerializeField]
	private AudioClip levelBonus = default;
	[SerializeField]
	private AudioClip stadiumBuilt = default;
	[SerializeField]
	private AudioClip earnSoftCurrency = default;
	[SerializeField]
	private AudioClip woosh = default;
	[SerializeField]
	private AudioClip shortButtonClick = default;
	[SerializeField]
	private AudioClip bus = default;
	[SerializeField]
	private AudioClip popup = default;
	[SerializeField]
	private AudioClip entityUI = default;
	[SerializeField]
	private AudioClip currencyParticle = default;

	/// <summary>
	/// Returns the stored array itself, so callers see and share the asset's elements.
	/// </summary>
	public AudioClip[] Musics => musics;
	public AudioClip UpgradeClick => upgradeClick;
	public AudioClip ButtonClick => buttonClick;
	public AudioClip LevelBonus => levelBonus;
	public AudioClip StadiumBuilt => stadiumBuilt;
	public AudioClip EarnSoftCurrency => earnSoftCurrency;
	public AudioClip Woosh => woosh;
	public AudioClip ShortButtonClick => shortButtonClick;
	public AudioClip Bus => bus;
	public AudioClip Popup => popup;
	public AudioClip EntityUI => entityUI;
	public AudioClip CurrencyParticle => currencyParticle;
}
