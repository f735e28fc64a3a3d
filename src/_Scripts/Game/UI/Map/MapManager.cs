/*
 * Controls the location map scene. It picks the task list for a chosen location, opens the task
 * start window, and enables the Start button only while energy remains. It also loads other scenes
 * through LoadSceneOverride, and the Escape key returns to the start scene. Static flags on
 * SkinShopManager and PartnerShopManager decide in Awake whether the start window opens by itself;
 * both flags are then cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MapManager : MonoBehaviour
{
#region Properties
	
	/// <summary>
	/// Set in Awake. UITaskPanel and the static CheckStartActivity reach the scene's manager
	/// through it.
	/// </summary>
	public static MapManager instance;
	
#endregion	

#region Locations

	public enum Locations {Street, Pub, Street2, Ambar, Pub2, Port, Street3, Club, Street4, Park}
	
	[SerializeField] private Window StartWindow;
	[SerializeField] private EnergyWindow EnergyWindow;
    [SerializeField] private Button Start;
	

	public static int CurrentLocation;
	
	private void Awake()
	{
		instance = this;

		// Opens the start window for the current list only when SkinShopManager's flag is set,
		// PartnerShopManager's is not, and sequence mode is 0.
		if(SkinShopManager.FromStartscreen && !PartnerShopManager.FromStartscreen && MapOpenSequence.AllSequenceAreOpen == 0){
			OpenTaskStartWindow(Tasks.ListNumber);
		}

		SkinShopManager.FromStartscreen = false;
		PartnerShopManager.FromStartscreen = false;
		
	}

	public EnergyWindow GetEnergyWindow(){
		return instance.EnergyWindow;
	}

	public void OpenTaskStartWindow(int Index) {
		// Only in sequence mode 1 does the location index choose the task list. Index 3, for
		// example, selects list 7, and indices outside 0–5 leave ListNumber as it was.
		if(MapOpenSequence.AllSequenceAreOpen == 1){
			
			CurrentLocation = Index;
			switch(Index){
				case 0:
					Tasks.ListNumber = 0;
					break;
				case 1:
					Tasks.ListNumber = 1;
					break;
				case 2:
					Tasks.ListNumber = 3;
					break;
				case 3:
					Tasks.ListNumber = 7;
					break;
				case 4:
					Tasks.ListNumber = 9;
					break;
				case 5:
					Tasks.ListNumber = 5;
					break;
			}			
		}

		StartWindow.OpenWindow();
		// Runs after the window opens so the Start button reflects the current energy.
		CheckStartActivity();
	}
	
	public void CloseTaskStartWindowWindow() {
		StartWindow.CloseWindow();
	}
	
#endregion

#region SceneManagment

	public void OpenGameScene(){
		LoadSceneOverride.LoadScene(ScenesKeeper.instance.Game);
		// Spends one energy and adds remaining time right after starting the game scene load.
		CharacterResources.DecEnergy(1);
		Energy.AddRemainTime();
	}

	public void SkinShopScene(){
		SkinShopManager.FromStartscreen = false;
		LoadSceneOverride.LoadScene(ScenesKeeper.instance.SkinShop);
	}

	public void PartnerShopSceneFromWindow(){
		// This is the flag Awake reads to open the task start window automatically.
		SkinShopManager.FromStartscreen = true;
		PartnerShopManager.FromStartscreen = false;
		LoadSceneOverride.LoadScene(ScenesKeeper.instance.PartnerShop);
	}

	public void PartnerShopSceneFromMap(){
		LoadSceneOverride.LoadScene(ScenesKeeper.instance.PartnerShop);
	}

	public void PoliceStateScene(){
		LoadSceneOverride.LoadScene(ScenesKeeper.instance.Start);
	}
	#endregion
	
	public static void CheckStartActivity(){
		// Does nothing when no map scene has set instance. Exactly zero energy disables Start; any
		// other value enables it.
		if(instance != null){
			if(CharacterResources.GetEnergy() == 0){
				instance.Start.interactable = false;
			}
			else{
				instance.Start.interactable = true;
			}
		}
	}
	
	public void Back(){
		LoadSceneOverride.LoadScene(ScenesKeeper.instance.Start);
	}

	private void LateUpdate() 
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			LoadSceneOverride.LoadScene(ScenesKeeper.instance.Start);
		}
	}
}
