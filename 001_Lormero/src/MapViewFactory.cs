/*
 * Finds the scene's MapView and creates the shared map UI view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class MapViewFactory
{
    private static MapUIView UIViewInstance;

    public static MapView CreateMapView(Scene parentScene) => parentScene.FindRootObjectOfType<MapView>();

    public static MapUIView CreateMapUIView()
    {
        // Created and set up once, and later calls reuse it. A destroyed instance counts as null
        // in Unity, so it is recreated.
        if (UIViewInstance == null)
        {
            UIViewInstance = GameObject.Instantiate(Resources.Load<MapUIView>("MapUIView"), GameSession.Current.UIManager.PersistentUI.FullScreenUIContainer);
            UIViewInstance.CreateMapUI();
        }
        return UIViewInstance;
    }
}
