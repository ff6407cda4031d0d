using UnityEngine;
using System;

/// <summary>
/// Serializable so Unity can save and edit lists of these in the inspector.
/// </summary>
[Serializable]
public class EventsList
{
    /// <summary>
    /// Parameterless constructor keeps default construction available for serialization.
    /// </summary>
    public EventsList() { }

    public int eventElement;
    public int priority1;
    public int priority2;
    public int posInDestroyArray;
}
