/*
 * Scales a UI bar's width with the fuel level. Start records the full width as a width per fuel
 * unit, and each physics step sets the width to currentFuel times that ratio.
 */
using UnityEngine;

public class FuelBar : MonoBehaviour
{
    public EngineFuel engineFuel;
    private float _initWidth;
    private RectTransform _transformRect;
    private float _maxWidth;
    private float _widthToFuelRelation;

    // Start is called before the first frame update
    void Start()
    {
        _transformRect = gameObject.GetComponent<RectTransform>();
        _maxWidth = _transformRect.rect.width;

        // For example, a bar 200 wide with maxFuel 50 gives 4 per unit, so 12.5 fuel draws 50
        // wide; maxFuel must be nonzero.
        _widthToFuelRelation = _maxWidth / engineFuel.maxFuel;
    }

    void FixedUpdate()
    {
        _transformRect.sizeDelta = new Vector2(engineFuel.currentFuel * _widthToFuelRelation, _transformRect.rect.height);
    }
}
