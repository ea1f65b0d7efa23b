/*
 * Pause overlay: showing it freezes game time and hides the touch control, and each of its three
 * buttons undoes both before leaving. Continue returns to play, Restart reloads the "Game2" scene,
 * and Back goes to the "Main" scene.
 */
using UnityEngine;

public class PausePanel: AbstractPanel {	
	private UIButton btnBack;
	private UIButton btnContinue;
	private UIButton btnRestart;
	
	public PausePanel(){}
	
	protected override void OnInit(){
		base.OnInit();
		btnBack		= this.GetComponent<UIButton>("BtnBack");
		btnContinue	= this.GetComponent<UIButton>("BtnContinue");
		btnRestart	= this.GetComponent<UIButton>("BtnRestart");
		
		btnBack.		OnBindEventClick(ButtonClick);
		btnContinue.	OnBindEventClick(ButtonClick);
		btnRestart.		OnBindEventClick(ButtonClick);
	}
	
	protected override void OnShow(){
		base.OnShow();
		
		// Time stays stopped until one of the click branches calls TimeResume, so leaving the
		// panel any other way would keep the game frozen.
		SingletonNoMono<GameSceneManager>.Instance.TimeStop();
		SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(false);
	}
	
	private void ButtonClick(GameObject go){
		// 返回继续游戏
		if(go == btnContinue.gameObject){
			Hide();
			SingletonNoMono<GameSceneManager>.Instance.TimeResume();
			SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
		} 
		// 重新开始
		else if(go == btnRestart.gameObject){      
            // During the guide, and only at guide step 0, restarting sets GuidPanel's order id to
            // 5 and hides that panel before the scene reload.
            if (DataCenter.Instance.Get_PlayerData().pIsGuid == true)
            {
                if (DataCenter.Instance.Get_PlayerData().pGuidId == 0)
                {
                    GuidPanel.m_iOrderId = 5;
                    Singleton<UIManager>.Instance.HidePanel("GuidPanel");
                }
            }
			Hide();
			SingletonNoMono<GameSceneManager>.Instance.TimeResume();
			SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
			SingletonNoMono<GameSceneManager>.Instance.LoadNextScene("Game2");  
		} 
		// 返回主菜单
		else if(go == btnBack.gameObject){  
            Singleton<UIManager>.Instance.HidePanel("GamePanel");
            // This branch closes the panel through UIManager rather than Hide, together with the
            // game HUD panel and, while guiding, the guide panel.
            Singleton<UIManager>.Instance.HidePanel("PausePanel");
            if (DataCenter.Instance.Get_PlayerData().pIsGuid == true)
            {
                Singleton<UIManager>.Instance.HidePanel("GuidPanel");
            }
			SingletonNoMono<GameSceneManager>.Instance.TimeResume();
			SingletonNoMono<RoleService>.Instance.SetEasyTouchVisible(true);
			SingletonNoMono<GameSceneManager>.Instance.LoadNextScene("Main");
		}
	}
}
