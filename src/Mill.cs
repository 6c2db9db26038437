/*
 * Counts light stones delivered to this mill. Each Activate moves two sprite colours a fixed step
 * toward the target colours. When the count reaches zero it disables the collider and shows two
 * effects and the bridge.
 */
using UnityEngine;

public class Mill : MonoBehaviour
{
    public int need_lightstone_num;
    public Color color1;
    public Color color2;
    public SpriteRenderer sprie_renderer1;
    public SpriteRenderer sprie_renderer2;
    private Color color_step1;
    private Color color_step2;
    public GameObject effect1;
    public GameObject effect2;
    public GameObject brige;
    // Start is called before the first frame update
    void Start()
    {
        // This step per activation lands both colours on their targets after exactly
        // need_lightstone_num calls. For example, red going from 1.0 to 0.2 over 4 calls gives 0.2
        // per call.
        color_step1 = (sprie_renderer1.color - color1) / need_lightstone_num;
        color_step2 = (sprie_renderer2.color - color2) / need_lightstone_num;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Activate()
    {
        need_lightstone_num--;
        sprie_renderer1.color -= color_step1;
        sprie_renderer2.color -= color_step2;
        if(need_lightstone_num <= 0)
        {
            transform.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            effect1.SetActive(true);
            effect2.SetActive(true);
            brige.SetActive(true);
        }
    }
}
