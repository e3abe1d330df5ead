/*
 * Shows wordLine entries in order on a TextMesh. Update adds scaled frame time to timeCounter,
 * shows the current line once startTime is reached, and blanks it and moves on at endTime.
 */
using System;
using UnityEngine;

[Serializable]
public class wordLine
{
    public wordLine()
    {
        startTime = 2;
    }

    public string words;

    public float startTime;

    public float endTime;
}

[Serializable]
public class Subtitles : MonoBehaviour
{
    public virtual void Start()
    {
        numSubs = subtitles.Length;
    }

    public virtual void Update()
    {
        // After the last entry Update returns early, so timeCounter stops too.
        if (curSub >= numSubs)
        {
            return;
        }

        timeCounter += Time.deltaTime;
        if (subtitles[curSub].startTime <= timeCounter)
        {
            currentText.text = subtitles[curSub].words;
        }

        if (subtitles[curSub].endTime <= timeCounter)
        {
            currentText.text = " ";
            curSub++;
        }
    }

    public virtual void Main()
    {
    }

    public TextMesh currentText;

    public wordLine[] subtitles;

    public int curSub;

    public float timeCounter;

    public int numSubs;
}
