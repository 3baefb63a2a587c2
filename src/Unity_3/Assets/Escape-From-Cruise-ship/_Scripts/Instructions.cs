/*
 * Paged help overlay. showInstructions opens it at a page, and the next and previous buttons step
 * through the pages. showCurrentPage activates only the matching page and hides whichever button
 * would step past an end. On the first visit to scene 1 it opens page 3 once, and a pref remembers
 * that it did.
 */
using UnityEngine;

[System.Serializable]
public class Instructions : MonoBehaviour {
	public GameObject instructions;
	public GameObject[] pages;

	private GameObject nextButton;
	private GameObject prevButton;
	private int currentPage = 1;

	void Start() {
		if (pages.Length == 0) Debug.LogError("Instructions.js: Set numPages");
		
		// GameObject.Find returns only active objects, so the panel is enabled briefly to locate
		// its buttons and then hidden again.
		instructions.SetActive (true);
		nextButton = GameObject.Find ("Panel-Instructions/Instructions/NextButton");
		prevButton = GameObject.Find ("Panel-Instructions/Instructions/PrevButton");
		instructions.SetActive (false);
		
		if (Application.loadedLevel == 1) {
			// The key is saved before the page opens, so the page appears only on the first visit.
			if (! PlayerPrefs.HasKey("infoCorridor")) {
				PlayerPrefs.SetInt("infoCorridor", 1);
				PlayerPrefs.Save();
				showInstructions("Page3");
			}
		}
	}

	public void showInstructions(string page) {
		currentPage = 1;
		// Only the single character after Page is parsed, so Page3 gives 3. Any other prefix
		// leaves page 1.
		if (page.Substring (0, 4) == "Page") currentPage = int.Parse (page.Substring (4, 1));
		instructions.SetActive (true);
		showCurrentPage();
	}

	public void CloseButton() {
		instructions.SetActive (false);
	}

	public void nextPage() {
		currentPage++;
		showCurrentPage();
	}
	
	public void previousPage() {
		currentPage--;
		showCurrentPage();
	}
	
	public void showCurrentPage() {
		int i;
		Debug.Log("currentPage=" + currentPage);
		
		if (currentPage > 1) prevButton.SetActive(true);
		else prevButton.SetActive(false);
		
		// With three pages, next is hidden on page 3 and previous on page 1, and pages[i] shows
		// when currentPage equals i+1.
		if (currentPage < pages.Length) nextButton.SetActive(true);
		else nextButton.SetActive(false);
		
		for(i=0; i<pages.Length; i++) {
			if (currentPage == i+1) pages[i].SetActive(true);
			else pages[i].SetActive(false);
		}
	}
}
