/*
 * Carries the index of a removed card to event handlers.
 */
using System;

public class CardRemovedEventArgs : EventArgs {
    public CardRemovedEventArgs(int cardIndex) {
        CardIndex = cardIndex;
    }
    /// <summary>
    /// Only the constructor sets this.
    /// </summary>
    public int CardIndex { get; private set; }
}
