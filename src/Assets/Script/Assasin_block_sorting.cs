using UnityEngine;

public class Assasin_block_sorting : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Tests expect this block to be on the Beam sorting layer.
        GetComponent<MeshRenderer>().sortingLayerName = "Beam";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
