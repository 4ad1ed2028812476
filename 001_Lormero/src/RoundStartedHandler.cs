/*
 * Callback type passing the round runner that started and the round duration as a float.
 */
using Lormero;

public delegate void RoundStartedHandler(IRoundRunner self, float duration);
