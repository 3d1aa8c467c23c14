/*
 * Reduces a width and height to an aspect ratio, returned as (ratio width, ratio height). Each
 * overload divides x by y. It then raises a multiplier n from 1 until div*n, rounded to two
 * decimals, equals its nearest integer. That n becomes the height, and the rounded product becomes
 * the width. For 1920x1080, div is 1.7778 and n=9 gives 16.00, so the result is (16, 9). The debug
 * overloads also log the product before rounding.
 */
using UnityEngine;

public static class AspectRatio {
    public static Vector2 GetAspectRatio(int x, int y) {
        float div = (float)x / y;
        int iterations = 0;
        do {
            ++iterations;
        } while (System.Math.Round(div * iterations, 2) != Mathf.RoundToInt(div * iterations));
        return new Vector2((float)System.Math.Round(div * iterations, 2), iterations);
    }
    public static Vector2 GetAspectRatio(Vector2 xy) {
        float div = xy.x / xy.y;
        int iterations = 0;
        do {
            ++iterations;
        } while (System.Math.Round(div * iterations, 2) != Mathf.RoundToInt(div * iterations));
        return new Vector2((float)System.Math.Round(div * iterations, 2), iterations);
    }
    public static Vector2 GetAspectRatio(int x, int y, bool debug) {
        float div = (float)x / y;
        int iterations = 0;
        do {
            ++iterations;
        } while (System.Math.Round(div * iterations, 2) != Mathf.RoundToInt(div * iterations));
        if (debug == true) {
            Debug.Log("Aspect ratio is " + (div * iterations) + ":" + iterations + " (Resolution: " + x + "x" + y + ")");
        }
        return new Vector2((float)System.Math.Round(div * iterations, 2), iterations);
    }
    public static Vector2 GetAspectRatio(Vector2 xy, bool debug) {
        float div = xy.x / xy.y;
        int iterations = 0;
        do {
            ++iterations;
        } while (System.Math.Round(div * iterations, 2) != Mathf.RoundToInt(div * iterations));
        if (debug == true) {
            Debug.Log("Aspect ratio is " + (div * iterations) + ":" + iterations + " (Resolution: " + xy.x + "x" + xy.y + ")");
        }
        return new Vector2((float)System.Math.Round(div * iterations, 2), iterations);
    }
}
