using UnityEngine;

public class Planet : CelestialBody
{
    [Range(-100f, 100f)]
    public float yearLengthSeconds;

    [Range(0f, 50f)]
    public float distanceFromStar;

    public Star star;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the base spin and the editor colour and scale updates.
        base.Update();

        // AFUCK does the relationship between seconds ana angles ng mga bagay bagay 
        if (Application.isPlaying && yearLengthSeconds != 0f)
        {

            // bilis ng pag ikot 360 degrees / yearLengthSeconds * Time.deltaTime
            float thetaInDegrees = 360f / yearLengthSeconds * Time.deltaTime;

            // Needs star assigned, or this throws in play mode.
            transform.RotateAround(star.transform.position, Vector3.forward, thetaInDegrees);

        }

    }
}
