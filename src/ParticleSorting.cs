/*
 * At start, puts this object's Renderer on the configured sorting layer and order, so it draws in
 * the intended stack.
 */
using UnityEngine;

public class ParticleSorting : MonoBehaviour
{
    public int order;
    public string layerName;
    // Use this for initialization
    void Start()
    {
        foreach (Component c in GetComponents(typeof(Component)))
        {
            c.GetComponent<Renderer>().sortingLayerName = layerName;
            c.GetComponent<Renderer>().sortingOrder = order;
        }
    }
}
