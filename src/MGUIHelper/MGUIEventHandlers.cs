using UnityEngine;

/// <summary>
/// Parameterless callback. Its name matches System.EventHandler, which has a different signature.
/// </summary>
public delegate void EventHandler();

public delegate void EventHandlerFloat(float f);

public delegate void EventHandlerJob(Job j);

/// <summary>
/// кнопка указателя
/// </summary>
public delegate void EventHandlerMGUIButton(MGUIButton mgb);

/// <summary>
/// указатель кнопки с числом
/// </summary>
public delegate void EventHandlerMGUIButtonFloat(MGUIButton mgb, float f);
