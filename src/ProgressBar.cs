using UnityEngine;

public class ProgressBar : MonoBehaviour {
	//In the background mechanics there is a bar.
	//When point is aquired this is filled +1 bar
	//When there is no destruction of barries this bar
	//depletes very rapidly. This helps player to gain high combo.
	//Another name would be ComboBar ???


	public int comboCount;
	public UISlider slider;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
			if(comboCount > 0)
			{
				//a lot of fuzzy checks...
				//0.3d power decay
				slider.value = slider.value - .1f * Time.deltaTime * Mathf.Pow(comboCount, 0.3f);
				// Fires only when value is exactly 0. It then drops the shared combo and this
				// count together.
				if(slider.value == 0)
				{
					Movement.combo--;		
					Movement.comboLbl.number = Movement.combo;
					Movement.comboLbl.numberToSprite(Movement.comboLbl.number);
					comboCount--;
					slider.value = 1;
				}
			}
			else if (comboCount == 0)
			{
				slider.value = 1;
			}
	}

	//barries were not destroyed and he has no combo
	//fill the progress bar instead
	public void fillBar(){
		slider.value = 1;
	}
}
