/*
 * Runs a timed left/right input challenge. LoadData builds a random row of buttons, Run scales the
 * panel in and starts a slider filling over time, and PlayerInput checks each press against the
 * next button in order. A full slider or a wrong press raises OnInputFail, while pressing every
 * button correctly raises OnInputComplete and grades the timing for PerfectController and
 * SoundManager. isRunning gates both Update and input, and inputCount is the cursor into
 * waveButtons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class WaveUI : MonoBehaviour
{
    /// <summary>
    /// Both events start with an empty delegate, so they can be raised with no subscribers.
    /// </summary>
    public static event System.Action OnInputComplete = delegate { };
    public static event System.Action OnInputFail = delegate { };

    [SerializeField] private BWave bWaveTest;

    [SerializeField] private GameObject leftNormalButtonPrefab;
    [SerializeField] private GameObject rightNormalButtonPrefab;

    [SerializeField] private GameObject leftReverseButtonPrefab;
    [SerializeField] private GameObject rightReverseButtonPrefab;

    [SerializeField] private GameObject leftDisableButtonPrefab;
    [SerializeField] private GameObject rightDisableButtonPrefab;

    [SerializeField] private Transform content;
    public List<WaveButton> waveButtons = new List<WaveButton>();

    private BWave mWave;
    [SerializeField] private Slider slider;
    [SerializeField] private float Speed = 10;
    /// <summary>
    /// With 0.8 and 0.05, completing while the slider is above 0.75 and below 0.85 counts as
    /// perfect.
    /// </summary>
    [SerializeField] private float perfectValue = 0.8f;
    [SerializeField] private float perfectDelta = 0.05f;
    private bool isRunning = false;

    private int inputCount = 0;

    private void Awake()
    {
        slider.value = 0;
        transform.localScale = Vector3.zero;
        LoadData(bWaveTest);
    }

    private void LoadData(BWave wave)
    {
        if(wave == null)
        {
            Debug.LogError("Wave Null");
        }
        mWave = wave;
        foreach(var btn in waveButtons)
        {
            if(btn == null)
            {
                Debug.LogError("btn Null");
            }
            else
            {
                Destroy(btn.gameObject);
            }
        }
        waveButtons.Clear();
        // The int overload of Random.Range excludes its maximum, so MinNumber 3 and MaxNumber 6
        // give 3, 4 or 5 buttons.
        int range = UnityEngine.Random.Range(mWave.MinNumber,mWave.MaxNumber);
        for(int i = 0; i < range; i++)
        {
            int random = UnityEngine.Random.value > 0.5f ? 1 : -1;
            if(random == 1)
            {
                GameObject go = Instantiate(leftNormalButtonPrefab);
                go.transform.SetParent(content,false);
                var waveButton = go.GetComponent<WaveButton>();
                waveButtons.Add(waveButton);


            }
            else
            {
                GameObject go = Instantiate(rightNormalButtonPrefab);
                go.transform.SetParent(content, false);
                var waveButton = go.GetComponent<WaveButton>();
                waveButtons.Add(waveButton);
            }
        }

        // Resetting the slider, flag and cursor leaves the wave idle until Run is called.
        slider.value = 0;
        isRunning = false;
        inputCount = 0;
    }

    public void LoadNewWave()
    {
        LoadData(mWave);
        Run();
    }

    public void Run()
    {
        isRunning = true;
        AppearEffect();
    }

    private void Update()
    {
        if (isRunning)
        {
            // Speed is the fraction of the slider filled per second, so a Speed of 0.5 fills it in
            // about two seconds.
            float progress = slider.value + Speed * Time.deltaTime;
            slider.value = Mathf.Clamp01(progress);

            // Clearing isRunning stops the fail event from being raised again on every later
            // frame.
            if(slider.value > 0.99f)
            {
                OnInputFail();
                isRunning = false;
            }
        }
    }

    //////////////// INPUT Event /////
    public void PlayerInput(int side)
    {
        if (!isRunning)
            return;
        if(inputCount >= waveButtons.Count)
        {
            Debug.Log("Finsh");
            return;
        }

        bool isCorrect = waveButtons[inputCount].Side == side;
        if (isCorrect)
        {
            waveButtons[inputCount].SetType(WaveButton.WaveButtonType.Correct);
            // The final correct press completes the wave instead of playing the per-step correct
            // sound.
            if (inputCount == waveButtons.Count - 1)
            {
                OnComplete();
            }
            else
            {
                SoundManager.Instance.PlayPlayerWaveAttackCorrect();
            }
        }
        else
        {
            waveButtons[inputCount].SetType(WaveButton.WaveButtonType.Fail);
            OnFail();
            SoundManager.Instance.PlayPlayerWaveAttackFail();
        }

        // The cursor also advances after a failure, but isRunning is already false, so later
        // presses are ignored.
        inputCount++;
    }

    private void OnFail()
    {
        isRunning = false;
        OnInputFail();
    }

    private void OnComplete()
    {
        isRunning = false;
        OnInputComplete();
        
        // KIEM TRA XEM CO HOAN HAO HAY KHONG
        if(Math.Abs(slider.value - perfectValue) < perfectDelta)
        {
            Debug.Log("Perfect");
            PerfectController.Instance.Show();
        }
        else
        {
            // A completion outside the perfect window resets the streak shown by
            // PerfectController.
            PerfectController.Instance.Reset();
        }


        int number = 0;
        // Completions at 0.75 or above play no good sound; below that, Random.Range(0, 3) returns
        // 0 to 2, so number picks sound 1, 2 or 3.
        if (slider.value < 0.75f)
        {
            number = 1 + UnityEngine.Random.Range(0, 3); // 1-3
            SoundManager.Instance.PlayWaveGoodSound(number);
        }
    }

    //////////// TWEEN EFFECT
    private void AppearEffect()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(1, 0.5f).Play();

    }

    private void DisappearEffect()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(0, 0.3f).Play();
    }

    public void Hide()
    {
        // Collapses the panel and stops the timer without raising either event.
        transform.localScale = Vector3.zero;
        isRunning = false;
    }


}
