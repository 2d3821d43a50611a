using UnityEngine;

/// <summary>
/// Eases the camera toward the player, or toward the player-star midpoint while tethered, with
/// speed and zoom shaped by curves.
/// </summary>
public class PlayerFollowCamera : MonoBehaviour
{
    public Transform target;
    public AnimationCurve followVelocity;

    public AnimationCurve combinedViewVelocityCurve;
    public AnimationCurve combinedViewZoomVelocityCurve;
    public float leashAutonomy;
    public float restSize;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        PlayerPlanetController controller = target.GetComponent<PlayerPlanetController>();

        if (controller.TetheredStar == null)
        {
            Vector3 projectedTargetPosition = controller.transform.position;

            float targetDist = (projectedTargetPosition - transform.position).magnitude;
            // Step length comes from the curve at the current distance, so the curve sets how fast
            // the camera closes larger gaps.
            Vector3 displacement = (projectedTargetPosition - transform.position).normalized * (Time.deltaTime * combinedViewVelocityCurve.Evaluate(targetDist));

            // Only x and y move, so the camera keeps its own z depth.
            transform.Translate(new Vector3(displacement.x, displacement.y, 0));

            // zoom out until we reach resting distance
            // Positive when the view is smaller than restSize; the zoom curve maps this gap to a
            // zoom rate, so it must return zero at zero to settle.
            float distToRestSize = restSize - GetComponent<Camera>().orthographicSize;

            float zoomOutSpeed = Time.deltaTime * combinedViewZoomVelocityCurve.Evaluate(distToRestSize);
            GetComponent<Camera>().orthographicSize = GetComponent<Camera>().orthographicSize + zoomOutSpeed;
        }
        else 
        {
            Star star = controller.TetheredStar;

            Vector3 planetPos = controller.transform.position;
            Vector3 starPos = star.transform.position;


            // midpoint between planet and star
            Vector3 projectedTargetPosition = planetPos + (starPos - planetPos) * 0.5f;

            float targetDist = (projectedTargetPosition - transform.position).magnitude;
            Vector3 displacement = (projectedTargetPosition - transform.position).normalized * (Time.deltaTime * combinedViewVelocityCurve.Evaluate(targetDist));

            transform.Translate(new Vector3(displacement.x, displacement.y, 0));

            // Orthographic size is half the view height, so a size equal to the full distance
            // leaves margin around both bodies.
            float idealSize = (starPos - planetPos).magnitude;
            float curSize = GetComponent<Camera>().orthographicSize;
            float sizeDiff = idealSize - curSize;
            
            float zoomOutSpeed = Time.deltaTime * combinedViewZoomVelocityCurve.Evaluate(sizeDiff);

            GetComponent<Camera>().orthographicSize = GetComponent<Camera>().orthographicSize + zoomOutSpeed;
        }
    }
}
