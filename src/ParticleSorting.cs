using UnityEngine;

public class ParticleSorting : MonoBehaviour
{
    public int order;
    public string layerName;
    // Use this for initialization
    void Start()
    {
        // Applies layerName and order to this object's Renderer so it draws in that sorting slot.
        Component[] list = this.GetComponents(typeof(Component));
        foreach (Component c in list)
        {
            c.GetComponent<Renderer>().sortingLayerName = layerName;
            c.GetComponent<Renderer>().sortingOrder = order;
        }
    }
}
