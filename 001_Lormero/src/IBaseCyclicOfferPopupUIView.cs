/*
 * Closeable cyclic offer popup that opens, disposes and signals accept or dismiss.
 */
using System;

public interface IBaseCyclicOfferPopupUIView : ICloseable
{
    event Action OnOfferAccept;
    event Action OnOfferDismiss;
    void Dispose();
    void Open();
}
