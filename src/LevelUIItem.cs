/*
 * Shows one level button on the map, based on LevelManager.CurrentLevel. Levels up to that value
 * show the complete sprite and a number, and later ones show the lock sprite. Clicking an unlocked
 * level records it as ChoiceLevel and starts the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUIItem : MonoBehaviour
{

	[SerializeField] private Sprite completeSprite;
	[SerializeField] private Sprite lockSprite;
	[SerializeField] private Image  stateImage;
	[SerializeField] private Button selectButton;
	[SerializeField] private GameObject line;

	[SerializeField] private Text levelText;

	public int Level { get; set; }

    void Awake()
    {
		selectButton.onClick.AddListener(OnSelectButtonClicked);
	}

	public void Setup(int level)
	{
		Level = level;

		bool isUnlock = level <= LevelManager.CurrentLevel;

		if (line)
		{
			// Unlocked connector lines jump to a random normalized time of the Line state; locked
			// ones turn black.
			if (isUnlock)
			{
				Animator animator = line.GetComponentInChildren<Animator>();
				animator.enabled = false;
				animator.Play("Line", -1, Random.Range(0f,1f));
			}
			else
			{
				line.GetComponentInChildren<Image>().color = Color.black;
				line.GetComponentInChildren<Animator>().enabled = false;
			}
		}
	

		levelText.text = GetDisplayLevel(level);
		if (level%10==0)
		{
			levelText.gameObject.SetActive(false);
		}


		if (level <= LevelManager.CurrentLevel)
		{
			stateImage.sprite = completeSprite;
			levelText.gameObject.SetActive(true);
		}
		else
		{
			stateImage.sprite = lockSprite;
			levelText.gameObject.SetActive(false);
		}
        // Multiples of ten show no number even when unlocked, because the unlocked branch above
        // re-activates the text.
        if(level%10 ==0){
            levelText.text = string.Empty;
        }
	}

	void OnSelectButtonClicked()
	{
		if (Level <= LevelManager.CurrentLevel)
		{
			LevelManager.ChoiceLevel = Level;
			GameplayUI.Instance.ShowMapSelectDialog(false);
			GameManager.Instance.StartGame();
			if (GameplayUI.Instance != null)
			{
				GameplayUI.Instance.BackButtonOut();
			}
		}
	}
	private string GetDisplayLevel(int level)
    {
        // Level 23 gives 3 and 3, shown as "3-3"; level 9 gives "1-9".
        int before = level/10 +1;
        int after = level%10;
        return before + "-" + after;
    }
}
