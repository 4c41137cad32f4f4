/*
 * Static 2D geometry helpers: rotate a point about the origin or a pivot, and test whether a point
 * lies in a rectangle, circle or triangle.
 */
using UnityEngine;

public class clGeoFunctions
{
	public static void mRotate(float RotAng, float x, float y, ref float Nx, ref float Ny)
	{
		// Counter-clockwise rotation in degrees; e.g. 90° takes (1,0) to about (0,1), as cos is
		// near 0 and sin is 1.
		RotAng *= Mathf.Deg2Rad;
		float lSin = Mathf.Sin  (RotAng);
		float lCos = Mathf.Cos  (RotAng);
		Nx = x * lCos - y * lSin;
		Ny = y * lCos + x * lSin; 
	}

	public static void mRotate(float RotAng, float x, float y, float ox, float oy, ref float Nx, ref float Ny)
	{
		// Moves the pivot to the origin, rotates, then moves the result back.
		mRotate(RotAng, x - ox, y - oy, ref Nx, ref Ny);
		Nx += ox;
		Ny += oy;
	}

    //-------------------------------------
    // point in rect
    //-------------------------------------

    public static bool mPointInRect(Vector2 aPoint, Rect aRect)
    {
        // Strict comparisons: a point on the border counts as outside.
        return ((aPoint.x > aRect.xMin) && (aPoint.x < aRect.xMax) && (aPoint.y > aRect.yMin) && (aPoint.y < aRect.yMax));
    }

	public static bool mPointInRect(float aPx, float aPy, float aX, float aY, float aWidth, float aHeight)
	{
		return ((aPx > aX) && (aPx < aX + aWidth) && (aPy > aY) && (aPy < aY + aHeight));
	}

    //-------------------------------------
    // point in circle
    //-------------------------------------

	public static bool mPointInCircle(float pX, float pY, float cX, float cY, float cR)
	{
		float lX = (cX - pX);
		float lY = (cY - pY);
		// Squared distances avoid a square root; a point exactly on the circle counts as inside.
		return ((lX * lX + lY * lY) <= (cR * cR));
	}

    //-------------------------------------
    // point in triangle
    //-------------------------------------

    private static int mOrientation(float x1, float y1, float x2, float y2, float Px, float Py)
    {
        // Cross product sign: 1 when P lies left of the directed edge from point 1 to point 2, -1
        // when right, 0 when collinear.
        float res = (x2 - x1) * (Py - y1) - (Px - x1) * (y2 - y1);

        if (res > 0)
            return 1;

        if (res < 0)
            return -1;

        return 0;
    }

    public static bool mPointInTriangle(float Px, float Py, float x1, float y1, float x2, float y2, float x3, float y3)
    {
        int o1 = mOrientation(x1, y1, x2, y2, Px, Py);
        int o2 = mOrientation(x2, y2, x3, y3, Px, Py);

        // P lies strictly on opposite sides of two edges, so it is outside and o3 is never
        // computed.
        if ((o1 * o2) == -1)
            return (false);

        int o3 = mOrientation(x3, y3, x1, y1, Px, Py);

        // admits edge policy

        if ((o1 == o3) || (o3 == 0))
            return (true);

        if (o1 == 0)
        {
            return ((o2 * o3) >= 0);
        }
        else
            return ((o2 == 0) && ((o1 * o3) >= 0));

    }
}
