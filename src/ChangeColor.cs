using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Sets one colour channel of the object's renderer or light from UI sliders.
/// </summary>
public class ChangeColor : MonoBehaviour, IPointerClickHandler
{

    void OnEnable()
    {

    }

    public void SetRed(float value)
    {
        OnValueChanged(value, 0);
    }

    public void SetGreen(float value)
    {
        OnValueChanged(value, 1);
    }

    public void SetBlue(float value)
    {
        OnValueChanged(value, 2);
    }

    /// <summary>
    /// channel indexes the Color: 0 red, 1 green, 2 blue; value is 0 to 1.
    /// </summary>
    public void OnValueChanged(float value, int channel)
    {
        // get existing colour
        Color currentColor = Color.white;
        // Renderer takes priority over Light when both are present; with neither, nothing is
        // changed.
        if (GetComponent<Renderer>() != null)
        {
            // Reading material makes a per-object copy so other objects sharing the material keep
            // their colour.
            currentColor = GetComponent<Renderer>().material.color;
        }
        else if (GetComponent<Light>() != null)
        {
            // do not use get.lightcolor it returns a new value
            currentColor = GetComponent<Light>().color;
        }
        // set value for RGB
        currentColor[channel] = value;

        // update material's colour
        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().material.color = currentColor;
        }
        else if (GetComponent<Light>() != null)
        {
            // Value changed need to set colour on light component
            GetComponent<Light>().color = currentColor;
        }
    }

    // This is just for testing. Feel free to remove this code
    public void OnPointerClick(PointerEventData data)
    {
        if (GetComponent<Renderer>() != null)
        {
            // Random opaque colour on each click.
            GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1);
        }
        else if (GetComponent<Light>() != null)
        {
            GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1);
        }
    }
}
