/*
 * Keeps a label showing soft currency production per minute for the generation model it was last
 * given, and refreshes the label whenever that model reports a change.
 */
using System;

public class ProductionUIController : IDisposable
{   
    private ICurrencyGenerationInfo model;
    private readonly ProductionUIView view;
    
    private readonly LocalizedText perMinuteText = new LocalizedText("Generic/time_format_minute");

    public ProductionUIController(ProductionUIView view)
    {
        this.view = view;
    }

    /// <summary>
    /// Needs a model, so it is only reached after UpdateCurrencyGenerationInfo has run.
    /// </summary>
    private void UpdateProduction()
    {
        this.UpdateProduction(this.model.GetTotalProductionPerSecond());
    }

    private void UpdateProduction(Lormero.Number currentProductionPerSecond)
    {
        var timerEmoji = CurrencyInfo.GetTimerEmoji(this.model.MapId, CurrencyType.Soft);
        // The per-second rate times 60 gives the per-minute figure. For example, 2.5 per second
        // becomes 150 before ToNiceString formats it with the 0.00 pattern.
        var text = $"{timerEmoji} {(currentProductionPerSecond * 60d).ToNiceString(true, "0.00")}/{(string)this.perMinuteText}";
        this.view.SetText(text);
    }

    public void Dispose()
    {
        if (this.model != null)
        {
            this.model.OnProductionChanged -= UpdateProduction;
        }
    }

    public void UpdateCurrencyGenerationInfo(ICurrencyGenerationInfo model)
    {
        // Unsubscribing from the previous model stops it from overwriting the label after a map
        // switch.
        if (this.model != null)
        {
            this.model.OnProductionChanged -= UpdateProduction;
        }

        this.model = model;
        this.model.OnProductionChanged += UpdateProduction;

        this.UpdateProduction();
    }
}
