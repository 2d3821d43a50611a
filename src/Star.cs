using UnityEngine;

/// <summary>
/// Pulls the player planet with inverse-square gravity while it is within RadiusOfInfluence, and
/// owns the tether line and the player's TetheredStar.
/// </summary>
public class Star : CelestialBody
{
    [Range(1f, 50f)]
    public float RadiusOfInfluence;

    /* Used for calculating gravitational attraction,
     * PHYSICS CLASS IM LOOKING AT YOU WHERE THE FUCK WAS THIS
     */
    [Range(1f, 100f)]
    public float Mass;

    private Transform playerPlanet;
    private LineRenderer tether;
    // Start is called before the first frame update
    void Start()
    {
        // Relies on a scene object named exactly PlayerPlanet.
        playerPlanet = GameObject.Find("PlayerPlanet").transform;

        //hide tether by default
        tether = GetComponent<LineRenderer>();
        tether.enabled = false;

        // The tether always joins two points, the star and the planet.
        tether.positionCount = 2;

    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

        if (Application.isPlaying)
        {
            // grab distance
            float distance = (this.transform.position - playerPlanet.position).magnitude;

            // the star grabs the planet hehehehhehehehheeheheheheheh because of inverse square of distance formula
            if (distance < RadiusOfInfluence)
            {
                Vector3 UnitVectorTowardsStar = (this.transform.position - playerPlanet.position).normalized;

                // Mass over distance squared, e.g. Mass 20 at distance 2 gives 5.
                float accelerationAmount = Mass / Mathf.Pow(distance, 2);

                // Added each frame but applied each physics step, so scaled by the steps this frame.
                playerPlanet.GetComponent<Rigidbody2D>().AddForce(accelerationAmount * (Time.deltaTime / Time.fixedDeltaTime) * new Vector2(UnitVectorTowardsStar.x, UnitVectorTowardsStar.y));

                tether.enabled = true;
                // this is a bad place for this but BOOM tether is being set
                tether.SetPositions(new[] { this.transform.position, playerPlanet.position });
                // Each star in range writes TetheredStar every frame, so where ranges overlap the
                // result depends on update order.
                playerPlanet.GetComponent<PlayerPlanetController>().TetheredStar = this;
            }
            else
            {
                // disable tether for that MIDAS powers like appearance its fricking great man :sunglasses fullness
                tether.enabled = false;
                // Only the tethered star lets go; another star out of range leaves it be.
                if (playerPlanet.GetComponent<PlayerPlanetController>().TetheredStar == this)
                {
                    playerPlanet.GetComponent<PlayerPlanetController>().TetheredStar = null;
                }
            }
        
        }

    }
}
