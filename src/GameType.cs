/*
 * Enumerates three game types: FillOne, Eat and SandBox.
 */
using UnityEngine;

public enum GameType { FillOne, Eat, SandBox}
