/*
 * Creates a controller for each timed generator in the map model, pairing it with the view
 * generator that has the same Id.
 */
using System.Linq;

public class TimedGeneratorControllerFactory
{
    public static void Create(MapModel model, MapView view)
    {
        foreach (var generator in model.TimedGenerators)
        {
            // Single throws unless exactly one view has this Id.
            var gView = view.TimedGenerators.Single(x => x.Id == generator.Id);

            new TimedGeneratorController(generator, gView, TimedGeneratorUIViewFactory.CreateLazy(gView.UIPivot), GameSession.Current.AudioModel.SFX);
        }
    }
}
