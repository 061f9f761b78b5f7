/*
 * Defines a handler delegate taking a sender object and CardRemovedEventArgs.
 */
using UnityEngine;

#region Events

public delegate void CardRemovedEventHandler(object sender, CardRemovedEventArgs e);
#endregion
