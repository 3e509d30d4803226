/*
 * Gives the player a random power-up on contact: it picks one of four kinds, sets it on the
 * player's CharacterControllerScript, refills stamina to the slider's maximum, and tells
 * PauseScript which kind, numbered 1 to 4, to show.
 */
using UnityEngine;

public class RandomPowerup : MonoBehaviour
{
    private PauseScript pauseScript;
    private CharacterControllerScript ccs;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// PauseScript is looked up once on the object named Canvas, before the tag check, and then
		// cached.
		if (pauseScript == null)
			pauseScript = GameObject.Find("Canvas").GetComponent<PauseScript>();

        if (collision.CompareTag("Player"))
        {
            ccs = collision.GetComponent<CharacterControllerScript>();
            // The integer Random.Range excludes its upper bound, so 1, 2, 3 and 4 are equally
            // likely.
            switch (Random.Range(1, 5))
            {
                case 1:
                    {
                        ccs.powerUp = "jetpack";
						ccs.stamina = ccs.staminaSlider.maxValue;
						pauseScript.PowerUpInfo(1);
                        break;
                    }
                case 2:
                    {
                        ccs.powerUp = "dash";
						ccs.stamina = ccs.staminaSlider.maxValue;
						pauseScript.PowerUpInfo(2);
						break;
                    }
                case 3:
                    {
                        ccs.powerUp = "autoaim";
						ccs.stamina = ccs.staminaSlider.maxValue;
						pauseScript.PowerUpInfo(3);
						break;
                    }
                case 4:
                    {
                        ccs.powerUp = "hookshot";
						ccs.stamina = ccs.staminaSlider.maxValue;
						pauseScript.PowerUpInfo(4);
						break;
                    }
                default:
                    {
                        Debug.Log("ERROR BRAH");
                        break;
                    }
            }
        }
    }
}
