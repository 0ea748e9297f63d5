/*
 * Lets sliders set the red, green or blue channel of this object's material colour, or of its
 * Light when there is no Renderer. Clicking the object sets a random opaque colour instead. Every
 * method prefers the Renderer over the Light.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler {
    void OnEnable () {
    }

    public void SetRed (float value) {
        OnValueChanged(value, 0);
    }

    public void SetGreen (float value) {
        OnValueChanged(value, 1);
    }

    public void SetBlue (float value) {
        OnValueChanged(value, 2);
    }

    public void OnValueChanged (float value, int channel) {
        // White is kept only when neither component exists, and in that case nothing is written
        // back.
        var color = Color.white;

        if (GetComponent<Renderer>()!=null)
            color = GetComponent<Renderer>().material.color;
        else if (GetComponent<Light>() != null)
            color = GetComponent<Light>().color;

        // Channels 0, 1 and 2 are r, g and b, and the others stay untouched; for example,
        // SetGreen(0.5) on white gives (1, 0.5, 1, 1).
        color[channel] = value;

        if (GetComponent<Renderer>()!=null)
            GetComponent<Renderer>().material.color = color;
        else if (GetComponent<Light>() != null)
            GetComponent<Light>().color = color;
    }

    public void OnPointerClick (PointerEventData data) {
        if (GetComponent<Renderer>()!=null)
            GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1.0f);
        else if (GetComponent<Light>() != null)
            GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1.0f);
    }
}
