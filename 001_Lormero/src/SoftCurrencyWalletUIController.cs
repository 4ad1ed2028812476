/*
 * Mirrors one map's soft-currency wallet into a text view. ChangeActiveWallet unsubscribes from
 * the previous wallet, fetches the map's wallet from the provider and subscribes to its changes.
 * It then shows the current value at once; a null wallet leaves the old text on screen. Dispose
 * removes the last subscription.
 */
using System;
using Lormero;

public class SoftCurrencyWalletUIController : IDisposable
{
	private readonly ISoftCurrencyWalletProvider provider;

	private readonly SoftCurrencyUIView view;

	private MapId mapId;

	private ISoftCurrencyWalletModel activeModel;

	public SoftCurrencyWalletUIController(MapId mapId, ISoftCurrencyWalletProvider provider, SoftCurrencyUIView view)
	{
		this.mapId = mapId;
		this.provider = provider;
		this.view = view;
		ChangeActiveWallet(mapId);
	}

	public void ChangeActiveWallet(MapId mapId)
	{
		this.mapId = mapId;
		RemoveListeners(activeModel);
		activeModel = provider.GetSoftCurrencyWallet(mapId);
		AddListeners(activeModel);
		if (activeModel != null)
		{
			OnChange(activeModel.Current);
		}
	}

	private void OnChange(Number finalValue)
	{
		// Reads the mapId field, so the text is formatted for whichever map was made active last.
		CurrencyInfo currencyInfo = new CurrencyInfo(finalValue, CurrencyType.Soft, mapId);
		view.SetText(currencyInfo.ToEmojiString());
	}

	private void AddListeners(ISoftCurrencyWalletModel wallet)
	{
		if (wallet != null)
		{
			wallet.OnChange += OnChange;
		}
	}

	private void RemoveListeners(ISoftCurrencyWalletModel wallet)
	{
		if (wallet != null)
		{
			wallet.OnChange -= OnChange;
		}
	}

	public void Dispose()
	{
		RemoveListeners(activeModel);
	}
}
