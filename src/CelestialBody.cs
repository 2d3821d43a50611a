using UnityEngine;

/// <summary>
/// Runs in the editor too, so colour and scale follow the inspector without entering play mode.
/// </summary>
[ExecuteInEditMode]
public abstract class CelestialBody : MonoBehaviour
{
    public Color Color1 = Color.white;
    public Color Color2 = Color.white;

    [Range(0.25f, 10f)]
    public float Radius;

    [Range(-120f, 120f)]
    public float Spin;

    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        // Editor-only branch: in play mode the body only spins.
        if (Application.isEditor && !Application.isPlaying)
        {

            // sprite color
            GetComponent<SpriteRenderer>().color = Color1;

            // rigidbody/transform/sphere radius =/= sprite size, as sprite itself is 1 unit big (even if it looks like it isn't)
            transform.localScale = new Vector3(Radius, Radius, 1f);
        }
        else 
        {
            if (Spin != 0)
            {
                // Spin is read as turns per minute, e.g. 60 gives 360 degrees per second.
                float RotationSpeed = Spin / 60f * 360f * Time.deltaTime;
                transform.Rotate(0f, 0f, RotationSpeed);
            }
        }
         
    }
}
