/*
 * Displays a unit's aim angle as a UI bar. SetAngle clamps the angle, turns the arrow by the
 * owner's z rotation plus that angle, and writes the degree text. Each frame, Update zeroes a
 * positive pointer rotation and sets the text's x scale by the owner's facing. Show and Hide
 * toggle the object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnitAngleBar : MonoBehaviour
{
    //角度变化相关
    public BelviriaUnit owner;
    public Image angleArea;
    public Text angleText;
    public Image angleArrow;
    public Transform anglePointer;
    public int curAngle;
    private int minAngle = 0;
    private int maxAngle = 90;

    void Start()
    {
    }

    public void SetAngle(int angle)
    {
        // Keeps the angle within 0–90; for example, 120 becomes 90 and -5 becomes 0.
        curAngle = Mathf.Clamp(angle, minAngle, maxAngle);
        angleArrow.transform.eulerAngles = new Vector3(0, 0, owner.transform.eulerAngles.z + curAngle);
        angleText.text = curAngle + "°";
    }

    void Update()
    {
        if (owner != null)
        {
			if(anglePointer.transform.localEulerAngles.z > 0)
			{
				anglePointer.transform.localEulerAngles = new Vector3(0,0,0);	
			} 
			
			// Any owner x scale other than exactly 1 counts as flipped, which sets the text's x
			// scale to -1.
			if(owner.transform.localScale.x == 1){
				if(angleText.transform.localScale.x != 1)
				{
					angleText.transform.localScale = new Vector3(1,1,1);      
				} 
			}else if(angleText.transform.localScale.x != -1)
			{
				angleText.transform.localScale = new Vector3(-1,1,1);
			}
        }
    }


    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
