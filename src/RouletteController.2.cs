using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// All four delegates share the EventHandler shape and carry plain EventArgs.
/// </summary>
public delegate void RouletteFinishEventHandler(object sender, EventArgs e);
public delegate void WatchFinishEventHandler(object sender, EventArgs e);
public delegate void OnSwipeEventHandler(object sender, EventArgs e);
public delegate void OnRewardGrantedEventHandler(object sender, EventArgs e);
