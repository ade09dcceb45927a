/*
 * Shows a tower's attack slots as up to three line objects. Each frame it reads the attack limit
 * and the attacks used from the Tower on the same object. It shows as many lines as the limit,
 * paints the first used ones with the side's material and paints the rest with the unused one. The
 * side comes from this object's own tag, so a retagged tower changes colour on the next frame.
 */
using UnityEngine;
namespace Jalvatix
{
    public class LineUseDisplay : MonoBehaviour
    {
        [SerializeField] private GameObject line1;
        [SerializeField] private GameObject line2;
        [SerializeField] private GameObject line3; 
        private Tower towerScript; 
        [SerializeField] int towerAttackLimit; 
        [SerializeField] int numberOfAttacksUsed;
        [SerializeField] private Material Unused;
        [SerializeField] private Material playerUsed;
        [SerializeField] private Material enemyUsed; 
        /// <summary>
        /// Keeps its last value when the tag is neither Tower nor EnemyTower, and stays null until
        /// one of those two tags has been seen.
        /// </summary>
        private Material matToUse;
        private MeshRenderer line1MeshRenderer;
        private MeshRenderer line2MeshRenderer;
        private MeshRenderer line3MeshRenderer; 
        void Start () {
            towerScript = GetComponent<Tower>(); 
            line1MeshRenderer = line1.GetComponent<MeshRenderer>(); 
            line2MeshRenderer = line2.GetComponent<MeshRenderer>();
            line3MeshRenderer = line3.GetComponent<MeshRenderer>();
        }

        void Update()
        {
            if (CompareTag("Tower"))
            {
                matToUse = playerUsed;
            }
            else if (CompareTag("EnemyTower"))
            {
                matToUse = enemyUsed; 
            }
            
            towerAttackLimit = towerScript.GetAttackLimit();
            numberOfAttacksUsed = towerScript.GetNumberOfAttacksUsed();
            UpdateLineUseObjects();
            UpdateAttacksUsedVisual(matToUse);
        }

        void UpdateLineUseObjects()
        {

            // A limit of 2 shows line1 and line2 and hides line3; a limit outside 1 to 3,
            // including 0, hides all three.
            switch (towerAttackLimit) 
            {
                case 1: line1.SetActive(true); line2.SetActive(false); line3.SetActive(false); break;
                case 2: line1.SetActive(true); line2.SetActive(true); line3.SetActive(false); break;
                case 3: line1.SetActive(true); line2.SetActive(true); line3.SetActive(true); break;
                default: line1.SetActive(false); line2.SetActive(false); line3.SetActive(false); break;

            }
        }

    void UpdateAttacksUsedVisual(Material mat)
        {
            
            // With 1 used and the player material, line1 gets playerUsed and line2 and line3 get
            // Unused; any count outside 1 to 3 paints all three Unused. Lines hidden by the limit
            // still receive a material.
            switch ( numberOfAttacksUsed ) 
            {
                case 1: line1MeshRenderer.material = mat; line2MeshRenderer.material = Unused; line3MeshRenderer.material = Unused; break; 
                case 2: line1MeshRenderer.material = mat; line2MeshRenderer.material = mat; line3MeshRenderer.material = Unused; break; 
                case 3: line1MeshRenderer.material = mat; line2MeshRenderer.material = mat; line3MeshRenderer.material = mat; break; 
                default: line1MeshRenderer.material = Unused; line2MeshRenderer.material = Unused; line3MeshRenderer.material = Unused; break;
            }
        }
        
    }
}
