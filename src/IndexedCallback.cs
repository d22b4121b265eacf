/*
 * Declares a callback type taking a Canvas and two integers.
 */
using UnityEngine;

public delegate void IndexedCallback (Canvas canvas, int first, int second);
