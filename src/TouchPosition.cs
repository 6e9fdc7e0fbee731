/*
 * Names the nine cells of a three-by-three grid where a touch can start.
 */
using UnityEngine;

//Enumerations touch start position
public enum TouchPosition {
    Top,    // 0
    Middle,   // 1
    Bottom,  // 2
    TopLeft,  // 3
    TopRight,  // 4
    MiddleLeft, // 5  
    MiddleRight, // 6  
    BottomLeft, // 7 
    BottomRight, //8
};
