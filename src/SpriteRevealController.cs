using UnityEngine;

public class SpriteRevealController : MonoBehaviour
{
    [Range(0, 1)]
    public float revealAmount = 0;
    public float revealSpeed = 1.0f;

    Material material;

    void Awake()
    {
        if (material == null)
        {
            SpriteRenderer rend = GetComponent<SpriteRenderer>();

            if (rend != null)
            {
                // Renderer.material gives each object its own copy, so reveal values do not affect
                // other sprites.
                material = rend.material;
            }
        }
    }


    // Frees the own copy together with the object.
    void OnDestroy()
    {
        Destroy(material);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Needs the SpriteRenderer found in Awake. This does not update revealAmount.
    /// </summary>
    public void set_amout(float value)
    {
        material.SetFloat("_RevealAmount", value);
    }


    public void ResetReveal()
    {
        revealAmount = 0;
        material.SetFloat("_RevealAmount", 0);
    }
}
