using UnityEngine;

public class Nebula : MonoBehaviour
{
    public float RefuelRate;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Refuels the player every physics step it stays inside, capped at maxFuel.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.GetComponent<PlayerPlanetController>() != null)
        {
            PlayerPlanetController controller = other.GetComponent<PlayerPlanetController>();

            // Rate is per second, so scaling by deltaTime keeps refuel independent of step rate.
            controller.engineFuel.currentFuel = Mathf.Min(controller.engineFuel.maxFuel, controller.engineFuel.currentFuel + RefuelRate * Time.deltaTime);
        }
    }
}
