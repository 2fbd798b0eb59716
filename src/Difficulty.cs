/*
 * Enumerates three difficulty levels: easy, medium and advanced.
 */
using UnityEngine;

public enum Difficulty { easy, medium, advanced}
