/*
 * Loads the game balance JSON text asset at balance/game-balance through the asset loader and
 * deserializes it into GameBalanceData with Json.NET.
 */
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;
using Lormero.Ads.Utils;

public class GameBalanceReader : IGameBalanceReader
{
    private const string BALANCE_PATH = "balance";

    private readonly IAssetLoader assetLoader;

    public GameBalanceReader(IAssetLoader assetLoader)
    {
        this.assetLoader = assetLoader;
    }

    public GameBalanceData ReadGameBalanceData()
    {
        // Blocks the calling thread on the task's Result until the scheduled load finishes.
        return JsonConvert.DeserializeObject<GameBalanceData>(ReadGameBalanceDataJson().Result);
    }

    public Task<string> ReadGameBalanceDataJson()
    {
        return MainThread.ScheduleTask(() => assetLoader.LoadAsset<TextAsset>(Path.Combine(BALANCE_PATH, "game-balance")).text);
    }
}
