/*
 * Cooldown bar for the full screen attack: a click fires Feiji.Quanpin and fills the image, which
 * then empties linearly over cd seconds while further clicks are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

//释放全屏炮攻击蓝条
public class Jinenglan : MonoBehaviour {

	public float cd = 5;//CD=5秒
	bool isClick;
	float currTime;
	[SerializeField]
	public Image g_image;
	public Feiji g_feiji;

	void Start () {
	}

	void Update () {
		if(isClick)
		{
			//计时器开始生效，蓝条衰减
			currTime += Time.deltaTime;
			// E.g. with cd 5, after 2 seconds the bar is at 0.6.
			g_image.fillAmount = (cd-currTime)/cd;//主要算法
			if(currTime>=cd)
			{
				//冷却结束，蓝条清空
				g_image.fillAmount = 0.0f;
				isClick = false;
				currTime = 0;
			}
		}	
	}
	//允许点击按钮，释放全屏炮
	public void OnClickCd()
	{
		// The cooldown starts even if Quanpin declines because the state is not run.
		if(!isClick)
		{
			isClick = true;
			g_image.fillAmount = 1;
			g_feiji.Quanpin();
		}
	}
}
