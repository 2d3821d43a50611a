/*
 * In the editor outside play mode, rebuilds and lays out a star's planets. When planetCount
 * differs from the last applied value, every child Planet is destroyed and planetCount new ones
 * are made from the prefab with random colours, size, spin, distance and year length. Every
 * edit-mode frame then centres the star and places each planet straight above it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StarSystem : MonoBehaviour
{
    public Planet planetPrefab;
    
    public int planetCount;
    private Star star;

    private int prevPlanetCount;

    // Start is called before the first frame update
    void Start()
    {
        // Taking the current count as already applied keeps existing children until the count is
        // edited.
        prevPlanetCount = planetCount;
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isEditor && !Application.isPlaying)
        {
            if (star == null)
            {
                // The star is found among the children once and then cached.
                star = GetComponentInChildren<Star>();
            }

            // Only instantiate and destroy planets if planetCount is changed.
            if (planetCount != prevPlanetCount)
            {
                // destroy dat
                Planet[] planets = transform.GetComponentsInChildren<Planet>();
                foreach (Planet planet in planets)
                {
                    DestroyImmediate(planet.gameObject);
                }

                for (int i = 0; i < planetCount; i ++)
                {
                    Planet planet = Instantiate(planetPrefab, transform);
                    planet.Color1 = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
                    planet.Color2 = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));

                    planet.Radius = Random.Range(0.25f, 3f);

                    planet.Spin = Random.Range(-120f, 120f);

                    planet.star = star;
                    //distance to star
                    planet.distanceFromStar = Random.Range(0f, 50f);

                    // year length
                    planet.yearLengthSeconds = Random.Range(-100f, 100f);

                }

                prevPlanetCount = planetCount;
            }

            // star placement
            star.transform.localPosition = Vector3.zero;

            // planet placement
            Planet[] planets1 = transform.GetComponentsInChildren<Planet>();
            foreach (Planet planet in planets1)
            {
                // Distance is measured from the star's surface: a star of radius 2 with
                // distanceFromStar 5 puts the planet at local (0, 7, 0).
                planet.transform.localPosition = new Vector3(0, star.Radius + planet.distanceFromStar, 0);
            }

        }
    }
}
