/*
 * Pulses the attached light's intensity back and forth between minIntensity and maxIntensity each
 * frame while the game state is "GameScreen", and sets it to zero during "PauseScreen".
 */
using UnityEngine;

public class Light : MonoBehaviour {

    private int multiplier;
    public int maxIntensity;
    public int minIntensity;
    public float deltaIntensity;

	void Start () {
        multiplier = 1;
	}
	
	void Update () {
	    switch (GameManager.gameState) {
            case "GameScreen":
                // The direction flips only after a bound is crossed, so intensity can overshoot
                // either bound by up to deltaIntensity.
                light.intensity += multiplier*deltaIntensity;
                if (light.intensity < minIntensity) {
                    multiplier = 1;
                } else if (light.intensity > maxIntensity) {
                    multiplier = -1;
                }
            break;     
            case "PauseScreen":
                light.intensity = 0;
            break;
            default:
            break;   
        }        
	}
}
