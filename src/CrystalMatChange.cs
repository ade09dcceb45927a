/*
 * Keeps the crystal child's material in step with this object's tag. The tag is checked every
 * frame, so a tag change shows on the next frame.
 */
using UnityEngine;

public class CrystalMatChange : MonoBehaviour
{
    [SerializeField] private Material towerMat;
    [SerializeField] private Material enemyTowerMat;
    [SerializeField] private Material unclaimedMat;
    [SerializeField] private GameObject Crystals;

    private MeshRenderer crystalMeshRenderer;

    private void Awake()
    {
        // Crystals must carry a MeshRenderer, which is looked up only once here.
        this.crystalMeshRenderer = Crystals.GetComponent<MeshRenderer>();
    }

    // Start is called before the first frame update
    void Start()
    {
        UpdateMaterialRelativeToTowerTag();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateMaterialRelativeToTowerTag();
    }

    /// <summary>
    /// Tags other than Tower, EnemyTower or Unclaimed leave the current material as it is.
    /// </summary>
    private void UpdateMaterialRelativeToTowerTag()
    {
        if (this.CompareTag("Tower"))
        {
            crystalMeshRenderer.material = towerMat;
        }
        else if (this.CompareTag("EnemyTower"))
        {
            crystalMeshRenderer.material = enemyTowerMat;
        }
        else if (this.CompareTag("Unclaimed"))
        {
            crystalMeshRenderer.material = unclaimedMat;
        }
    }
}
