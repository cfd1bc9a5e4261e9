/*
 * Every frame, samples a cubic Bezier curve from start through ctrl1 and ctrl2 toward target at
 * ten points, and copies them into the bPoints array of the BoomerangScript on the tagged
 * boomerang object. Start must run first to create the array, and UpdateBoomerang can switch the
 * receiving object.
 */
using UnityEngine;

//Script do path do boomerang
public class BoomerangBezier : MonoBehaviour
{
    private int index = 1;
    public GameObject boomerang;
    public Transform target;
    public Transform ctrl1;
    public Transform ctrl2;
    public Vector2 start;

    private Vector3[] points;

    void Start()
    {
        points = new Vector3[10];

        boomerang = GameObject.FindGameObjectWithTag("Boomerang");
    }

    private void Update()
    {
        CreateCurve();
    }
    
    void CreateCurve()
    {
        for(int i = 0; i < points.Length; i++)
        {
            // t runs 0, 0.1 … 0.9, so the last sample stops short of target.
            float t = i / (float)points.Length;
            points[i] = Bezier(start, ctrl1.position, ctrl2.position, target.position, t);

            if (boomerang != null)
            {
                if (boomerang.GetComponent<BoomerangScript>() != null)
                {
                    if (boomerang.GetComponent<BoomerangScript>().bPoints.Length != 0)
                    {
                        boomerang.GetComponent<BoomerangScript>().bPoints[i] = points[i];
                    }
                }
            }
        }
    }

    Vector2 Bezier(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, float t)
    {
        // Positions become Vector2, so z is dropped and stored points get z = 0.
        return ((1 - t) * (1 - t) * (1 - t) * p1 + 3 * (1 - t) * (1 - t) * t * p2 + 3 * (1 - t) * (t * t) * p3 + t * t * t * p4);
    }

    public void UpdateBoomerang()
    {
        GameObject[] b = GameObject.FindGameObjectsWithTag("Boomerang");

        // If several tagged objects carry BoomerangScript, the last one wins.
        for (int i = 0; i < b.Length; i++)
        {
            if (b[i].GetComponent<BoomerangScript>())
            {
                boomerang = b[i];
            }
        }
    }
}
