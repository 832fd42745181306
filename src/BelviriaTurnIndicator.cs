/*
 * Keeps a turn marker 2.3 units above whichever unit SetUnit last assigned, moving it every frame;
 * with no unit set it stays where it is.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class BelviriaTurnIndicator : MonoBehaviour {

    //*******//
    // OBJECT
    //*******//

    public BelviriaUnit activeUnit;

    private Vector3 unitOffset = new Vector3(0, 2.3f, 0);

    void Update() {
        if(activeUnit != null) {
            Vector3 p = activeUnit.transform.position + unitOffset;
            transform.position = p;
        }
    }

    public void SetUnit(BelviriaUnit unit) {
        activeUnit = unit;
    }

}
