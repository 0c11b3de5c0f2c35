/*
 * Mutable 2D point stored as floats; its constructors convert int or double input, and a static
 * method gives the straight-line distance between two points.
 */
using UnityEngine;
public class Point {
    public float x;
    public float y;

    public Point(int _x = 0, int _y = 0) {
        x = _x;
        y = _y;
    }

    public Point(float _x = 0, float _y = 0) {
        x = _x;
        y = _y;
    }

    public Point(double _x = 0, double _y = 0) {
        x = (float)_x;
        y = (float)_y;
    }

    public override string ToString() {
        return "x = " + x + " , y = " + y;
    }

    static public float Distance(Point point1, Point point2) {
        // A null argument counts as the origin, so Distance(null, (3,4)) returns 5.
        if (point1 == null) {
            point1 = new Point(0f, 0f);
        }
        if (point2 == null) {
            point2 = new Point(0f, 0f);
        }
        return Mathf.Sqrt(Mathf.Pow(point1.x - point2.x, 2) + Mathf.Pow(point1.y - point2.y, 2));
    }
}
