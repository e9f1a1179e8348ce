/*
 * Converts between degree-based spherical positions and Unity Cartesian points on a sphere of
 * fixed radius 50.
 */
using System;
using UnityEngine;

public class SphericalCoordinates
{
    double HotSpotDefaultDistance = 50;

    public SphericalCoordinates ()
    {
    }

    //From Spherical to Cartesian
    public Vector3 TranslateCoordinates(Vector2 position)
    {
        double rho = HotSpotDefaultDistance;
		double theta = position.x * Math.PI/180;
		double phi = position.y * Math.PI/180;

        // Theta is measured from +Z toward +X, and positive phi points down. For example, (90, 0)
        // gives (50, 0, 0) and (0, 90) gives (0, -50, 0).
        double x = rho * Math.Cos(phi) * Math.Sin(theta);
		double y = - rho * Math.Sin(phi);
		double z = rho * Math.Cos(phi) * Math.Cos(theta);
		return new Vector3(Convert.ToSingle(x), Convert.ToSingle(y), Convert.ToSingle(z));
    }

    //From Cartesian to Spherical
    public Vector2 CartesianToSpherical(Vector3 position)
        {
            double rho = Math.Sqrt(Math.Pow(position.z, 2) + Math.Pow(position.y, 2) + Math.Pow(position.x, 2));
            // Both angles come from acos, so they fall in 0..180 degrees. For example, (50, 0, 0)
            // gives theta 90 and phi 0, which returns (90, 180). A zero vector makes rho 0 and
            // yields NaN.
            double theta = Math.Acos(position.z /rho);
            double phi = Math.Acos(position.x/rho);
            double x = theta * (180 / Math.PI);
            double y = 180 - phi * (180 / Math.PI);
            return new Vector2(Convert.ToSingle(x), Convert.ToSingle(y));
        }
}
