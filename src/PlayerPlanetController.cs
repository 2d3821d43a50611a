/*
 * Drives the player's planet. Update turns the Thrust button into a flag and starts or stops the
 * engine sound, while FixedUpdate burns fuel, pushes and turns the body, and tracks orbit progress
 * around the star that sets TetheredStar. Running out of fuel while thrusting reloads the current
 * scene, and sweeping 360 degrees one way around the tethered star without thrusting freezes the
 * body and starts the dialogue. Thrusting, reversing direction or touching a star restarts the
 * orbit count through ResetOrbitalStartVector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerPlanetController : MonoBehaviour
{
    public float thrustMagnitude;
    public float rotationalThrustMagnitude;

    public EngineFuel engineFuel;

    public float CollisionBounceMagnitude;

    public float FuelConsumptionPerSecond;

    private AudioSource audioSource;
    private Rigidbody2D rigidbody2d;
    private Transform rocketTransform;

    /// <summary>
    /// Set on the Thrust press and cleared on release in Update, then read in FixedUpdate, so input
    /// caught each frame still applies on physics steps.
    /// </summary>
    private bool _isThrustActive; 

    public Star TetheredStar { get; set; }

    private ParticleSystem thrusterParticleSystem;

    private ParticleSystem thrusterParticleSystemCw;
    private ParticleSystem thrusterParticleSystemCcw;

    private TrailRenderer trailRenderer;

    private Transform directionArrow;


    /// <summary>
    /// Unit vector from the tethered star to the planet where orbit counting began; Vector3.zero
    /// marks that no orbit is being tracked.
    /// </summary>
    private Vector3 orbitalStartVector;
    /// <summary>
    /// The last sampled direction; each step adds the angle from this vector to the new direction.
    /// </summary>
    private Vector3 orbitalVectorPrev;
    /// <summary>
    /// Degrees swept so far; reaching 360 counts as a full orbit.
    /// </summary>
    private float orbitalAngleCompleted;
    /// <summary>
    /// Null until the first movement after a reset fixes the orbit direction; true means a negative
    /// cross-product z, taken as clockwise.
    /// </summary>
    private bool? orbitWasCw;

    void Start()
    {
        // set current fuel as full
        engineFuel.currentFuel = engineFuel.maxFuel;

        // grab some components
        rigidbody2d = GetComponent<Rigidbody2D>();
        audioSource = GetComponent<AudioSource>();
        // These lookups need children with exactly these names; if one is missing, its later use
        // fails.
        rocketTransform = transform.Find("Rocket");
        thrusterParticleSystem = transform.Find("ThrusterParticleSystem").GetComponent<ParticleSystem>();
        thrusterParticleSystemCw = transform.Find("ThrusterParticleSystemCw").GetComponent<ParticleSystem>();
        thrusterParticleSystemCcw = transform.Find("ThrusterParticleSystemCcw").GetComponent<ParticleSystem>();

        trailRenderer = GetComponent<TrailRenderer>();

        directionArrow = transform.Find("DirectionArrow");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Thrust"))
        {
            _isThrustActive = true;
            // The sound starts only while fuel is left, but the thrust flag is set either way;
            // FixedUpdate checks fuel again before burning any.
            if (engineFuel.currentFuel > 0)
            {

                audioSource.Play(); // just tryin it out midfight
            }
        }

        if (Input.GetButtonUp("Thrust"))
        {
            _isThrustActive = false;
            // and then stop playing
            audioSource.Stop();
        }


    }

    void FixedUpdate() // turean native physics updates to FixedUpdate para maiwasan mga laggings ING PHYSICS!!!!!!!!
    {
        // The trail shows only while tethered and the arrow only while free, so exactly one of
        // them is visible.
        trailRenderer.enabled = TetheredStar != null;
        directionArrow.GetComponent<SpriteRenderer>().enabled = TetheredStar == null;

        // if no star attracting planet is showing, let the arrow point to star.
        if (directionArrow.GetComponent<SpriteRenderer>().enabled)
        {
            // get first star
            Star star = FindObjectOfType<Star>();

            if (star != null)
            {

                // current direction of arrow
                Vector3 a = (directionArrow.position - transform.position).normalized;
                // direction we want
                Vector3 b = (star.transform.position - transform.position).normalized;

                // angle to rotate
                float angle = Vector3.Angle(a, b);

                // Vector3.Angle has no sign, so the z of the cross product picks the turning axis
                // that swings the arrow from a onto b.
                directionArrow.RotateAround(transform.position, Vector3.Cross(a, b).z > 0 ? Vector3.forward : Vector3.back, angle);
            }
        }

        // the next part is for detecting full orbit, obvi
        // if not tethered, we don't need the isClockwise cos no orbit data
        if (TetheredStar == null)
        {
            // Zeroing the start vector stops orbit tracking; the branch below checks for this
            // marker.
            orbitalStartVector = Vector3.zero;
        }

        if (_isThrustActive && engineFuel.currentFuel > 0)
        {
            // For example, FuelConsumptionPerSecond 10 with a 0.02 s step burns 0.2 fuel per step.
            engineFuel.currentFuel -= Time.deltaTime * FuelConsumptionPerSecond;

            if (engineFuel.currentFuel <= 0)
            {
                Debug.Log("YOU'RE LOSER!");
                // Reloads the level; the return skips thrust and torque for this step.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                return;
            }

            // thruster
            thrusterParticleSystem.Play();

            // Any thrust while tethered restarts the orbit from the current position, so the orbit
            // that counts has to be coasted.
            if (TetheredStar != null)
            {
                // reset the start radius. starts orbit detection from beginning
                ResetOrbitalStartVector();
            }
        }
        else
        {
            thrusterParticleSystem.Stop();

            // we check if player passed the start vector
            if (orbitalStartVector != Vector3.zero)
            {
                // The start vector was zeroed earlier in this step whenever TetheredStar is null,
                // so TetheredStar is set when this line runs.
                Vector3 newUnitVector = (transform.position - TetheredStar.transform.position).normalized;

                // Counts nothing while the direction exactly equals the start direction, as on the
                // step right after a reset.
                if (orbitalStartVector != newUnitVector)
                {
                    // check if orbit remained directionally consistent
                    // e.g. during first 180deg, remain CLOCKWISE
                    if (orbitWasCw == null)
                    {
                        // The first sampled movement fixes the direction, comparing the start
                        // direction with the current one.
                        orbitWasCw = Vector3.Cross(orbitalStartVector, newUnitVector).z < 0;
                    }
                    else if (orbitWasCw != Vector3.Cross(orbitalVectorPrev, newUnitVector).z < 0)
                    {
                        // terminate orbit completion
                        ResetOrbitalStartVector();
                        // A direction change against the recorded one has just reset the count;
                        // returning also skips force and torque this step.
                        return;
                    }

                    // Small unsigned step angles add up to the total sweep; for example, 72 steps
                    // of 5 degrees reach 360.
                    float angleRotated = Vector3.Angle(orbitalVectorPrev, newUnitVector);

                    orbitalVectorPrev = newUnitVector;

                    orbitalAngleCompleted += angleRotated;

                    if (orbitalAngleCompleted >= 360f)
                    {
                        Debug.Log("YOU'RE WINNER!");
                        ResetOrbitalStartVector();
                        
                        // game ends here

                        transform.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

                        // Needs a DialogueTrigger on this object; when the dialogue ends, the next
                        // scene loads.
                        GetComponent<DialogueTrigger>().TriggerDialogue();
                        return;
                    }
                }
            }


        }


        if (_isThrustActive && engineFuel.currentFuel > 0)
        {
            Vector2 rocketPos = new Vector2(rocketTransform.position.x, rocketTransform.position.y);
            Vector2 planetPos = new Vector2(transform.position.x, transform.position.y);

            // Thrust pushes along the line from the Rocket child to the planet's centre, so its
            // direction follows the rocket as the body turns.
            rigidbody2d.AddForce(thrustMagnitude * (planetPos - rocketPos).normalized);
        }

        if (Input.GetButton("CwThrust"))
        {
            thrusterParticleSystemCw.Play();
            // Negative torque turns a 2D body clockwise; CcwThrust below applies the opposite
            // sign.
            rigidbody2d.AddTorque(-1f * rotationalThrustMagnitude);
        } else
        {
            thrusterParticleSystemCw.Stop();
        }

        if (Input.GetButton("CcwThrust"))
        {
            thrusterParticleSystemCcw.Play();
            // counter-clockwise aka anti-clockwise aka not clockwise
            rigidbody2d.AddTorque(1f * rotationalThrustMagnitude);
        } else
        {
            thrusterParticleSystemCcw.Stop();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Collider2D col = collision.collider;
        
        // Bouncing off another planet adds a force away from its centre, scaled by
        // CollisionBounceMagnitude.
        if (col.GetComponent<Planet>() != null)
        {
            Vector3 ContactVector = (transform.position - col.transform.position).normalized;

            Vector3 Impulse = CollisionBounceMagnitude * ContactVector;

            rigidbody2d.AddForce(new Vector2(Impulse.x, Impulse.y));
        }

        if (col.GetComponent<Star>() != null)
        {
            // Touching a star restarts the orbit count; this relies on TetheredStar being set at
            // contact.
            ResetOrbitalStartVector();
        }
    }

    /// <summary>
    /// Starts a fresh orbit measurement from the current direction to the tethered star: it clears
    /// the trail, zeroes the swept angle and forgets the direction. TetheredStar must be non-null.
    /// </summary>
    private void ResetOrbitalStartVector()
    {
        trailRenderer.Clear();
        orbitalAngleCompleted = 0f;
        orbitalStartVector = (transform.position - TetheredStar.transform.position).normalized;
        orbitalVectorPrev = orbitalStartVector;
        orbitWasCw = null;
    }
}
