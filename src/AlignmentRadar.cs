/*
 * Enumerates anchoring choices: none, four corners, and top or bottom middle.
 */
using UnityEngine;

/// alignment modes
public enum AlignmentRadar {
    None,
    LeftTop,
    RightTop,
    LeftBot,
    RightBot,
    MiddleTop,
    MiddleBot,
};
