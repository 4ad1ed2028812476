/*
 * UI element that reports itself through OnOpen and can be told to Close.
 */
using System;

public interface INonStackableUI {
    event Action<INonStackableUI> OnOpen;

    void Close();
}
