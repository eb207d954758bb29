/*
 * Runs a nine-page help viewer. Start sets page 1 and renders it. Callers of LaunchChangePage pass
 * a step that moves the page number, wraps it within 1 to 9, and swaps the title, image and body
 * text together. LaunchTitre plays the click sound and returns to the title scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GestionHowTo : MonoBehaviour {


	public Sprite Help1;
	public Sprite Help2;
	public Sprite Help3;
	public Sprite Help4;
	public Sprite Help5;
	public Sprite Help6;
	public Sprite Help7;
	public Sprite Help8;
	public Sprite Help9;

	public Image afficheImage;
	public Text afficheTitre;
	public Text afficheCorps;
	
	/// <summary>
	/// Current page number, kept within 1 to 9 by the wrap in LaunchChangePage.
	/// </summary>
	int pageEnCours ;
	
	void Start () 
	{
		pageEnCours = 1;
		
		// A step of 0 renders page 1 without playing the click sound.
		LaunchChangePage(0);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void LaunchChangePage (int changePage)
	{
		// Only a real page change plays this object's AudioSource, so the first render in Start
		// stays silent.
		if (changePage != 0)
		{
			GetComponent<AudioSource>().Play();
		}
		
		// The wrap tests only 10 and 0, so it handles steps of +1 and -1. From page 9 a step of 1
		// gives 10, which wraps to 1. From page 1 a step of -1 gives 0, which wraps to 9. A larger
		// step that lands outside 0 to 10 matches no branch and leaves the texts as they were.
		pageEnCours = pageEnCours + changePage;
		if (pageEnCours == 10)
			pageEnCours = 1;
		if (pageEnCours == 0)
			pageEnCours = 9;
			
		// Pages 1 to 3 describe game modes, 4 to 7 control schemes, and 8 and 9 weapons. Each
		// branch sets the title, sprite and body text together.
		if (pageEnCours == 1)
		{
			afficheTitre.text = "Game mode 1/9";
			afficheImage.sprite = Help1;
			afficheCorps.text = "Singleplayer\n------------------------------------------\nFight against waves of enemies stronger and faster.";
		}
		if (pageEnCours == 2)
		{
			afficheTitre.text = "Game mode 2/9";
			afficheImage.sprite = Help2;
			afficheCorps.text = "Multiplayer - COOP\n------------------------------------------\nLike the singleplayer mode, you fight in cooperation with friends successives waves of enemies.";
		}
		if (pageEnCours == 3)
		{
			afficheTitre.text = "Game mode 3/9";
			afficheImage.sprite = Help3;
			afficheCorps.text = "Multiplayer - VERSUS\n------------------------------------------\nTeam deathmatch mode, you fight against the others players by color team, the first team which has 20 points wins the game.";
		}
				
		if (pageEnCours == 4)
		{
			afficheTitre.text = "Control 4/9";
			afficheImage.sprite = Help4;
			afficheCorps.text = "Virtual Reality Headset + Bluetooth gamepad\n------------------------------------------\nMove your VR Headset to see around you. Move your character, jumping and shooting with the gamepad.";
		}
		if (pageEnCours == 5)
		{
			afficheTitre.text = "Control 5/9";
			afficheImage.sprite = Help5;
			afficheCorps.text = "Virtual Reality Headset (with action button)\n------------------------------------------\nMove your VR Headset to see around you. Press action button to shoot, keep press for walk. Tilt your smartphone to the right or left to strafe. You can not backward and jump.";
		}
		if (pageEnCours == 6)
		{
			afficheTitre.text = "Control 6/9";
			afficheImage.sprite = Help6;
			afficheCorps.text = "Gamepad with hanging smartphone\n------------------------------------------\nMove your smartphone to see around you. Move your character, jumping and shooting with the gamepad.";
		}
		if (pageEnCours == 7)
		{
			afficheTitre.text = "Control 7/9";
			afficheImage.sprite = Help7;
			afficheCorps.text = "Smartphone\n------------------------------------------\nMove your smartphone to see around you. Press screen to shoot, keep press for walk. Tilt your smartphone to the right or left to strafe. You can not backward and jump.";
		}
		
		if (pageEnCours == 8)
		{
			afficheTitre.text = "Weapon 8/9";
			afficheImage.sprite = Help8;
			afficheCorps.text = "Machine gun\n------------------------------------------\nWith Gamepad ; Keep press to shoot.\nWhitout Gamepad ; Press once to do a lot of shooting with the machine gun.";
		}
		if (pageEnCours == 9)
		{
			afficheTitre.text = "Weapon 9/9";
			afficheImage.sprite = Help9;
			afficheCorps.text = "Sniper\n------------------------------------------\nWith Gamepad ; Press viewfinder sniper button to use Sniper Optic and press shoot button to shoot.\nWhitout Gamepad ; First press shoot button to use Sniper Optic. Walk for unuse.";
		}
	}
	
	public void LaunchTitre ()
	{
		GetComponent<AudioSource>().Play();
				
		Application.LoadLevel("Titre");
	}
}
