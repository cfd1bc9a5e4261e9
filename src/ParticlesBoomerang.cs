/*
 * Tints and starts the particle effect of a legendary weapon, chosen by the sprite on the first
 * child, and stops the effect for any other weapon.
 */
using UnityEngine;

public class ParticlesBoomerang : MonoBehaviour
{
    private ParticleSystem legendaryParticles;
    public Sprite boomeSprite;

    private void Start()
    {
        this.legendaryParticles = GetComponent<ParticleSystem>();
        // WeaponsSpawning writes this sprite onto the prefab before instantiating it, so the
        // sprite is already in place when Start runs.
        this.boomeSprite = transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
        // A sprite counts as legendary if LD_ appears anywhere in its name, not only at the start.
        if (boomeSprite.name.Contains("LD_"))
        {
            // Names must match exactly. An LD_ name missing from the cases keeps the prefab's
            // start colour but still plays.
            switch (boomeSprite.name)
            {
                case "LD_Kukri":
                    legendaryParticles.startColor = new Color(255f, 0f, 0f);
                    break;
                case "LD_Tomahawk":
                    legendaryParticles.startColor = new Color(255f, 0f, 0f);
                    break;
                case "LD_Wings":
                    legendaryParticles.startColor = Color.yellow;
                    break;
                case "LD_Boat":
                    legendaryParticles.startColor = Color.cyan;
                    break;
                case "LD_Darugon":
                    legendaryParticles.startColor = new Color(255f, 0f, 0f);
                    break;
                case "LD_Demon":
                    legendaryParticles.startColor = new Color(255f, 0f, 0f);
                    break;
                case "LD_Dragon":
                    legendaryParticles.startColor = new Color(255f, 0f, 0f);
                    break;
                case "LD_Stardartrang":
                    legendaryParticles.startColor = Color.yellow;
                    break;
                case "LD_Firerang":
                    legendaryParticles.startColor = new Color(255f, 0f, 0f);
                    break;
                case "LD_Flower":
                    legendaryParticles.startColor = Color.green;
                    break;
                case "LD_Scythe":
                    legendaryParticles.startColor = Color.magenta;
                    break;
                case "LD_Thunderang":
                    legendaryParticles.startColor = Color.yellow;
                    break;
                case "LD_Octrang":
                    legendaryParticles.startColor = Color.cyan;
                    break;
                case "LD_Trident":
                    legendaryParticles.startColor = Color.cyan;
                    break;
                case "LD_Unicorn":
                    legendaryParticles.startColor = Color.magenta;
                    break;
                case "LD_Viking":
                    legendaryParticles.startColor = Color.white;
                    break;
            }

            legendaryParticles.Play();
        }
        else
        {
            // Non-legendary boomerangs have their particle system stopped here, so they show no
            // effect.
            legendaryParticles.Stop();
        }
    }
}
