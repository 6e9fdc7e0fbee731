/*
 * Names simple and touch control; values start at one, not zero.
 */
using UnityEngine;

public enum ControlMode {
    simple = 1,
    touch = 2,

};
