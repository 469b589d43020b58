/*
 * Simulates repeated trials of two success rates and reports, per round, the running percentage of
 * trials judged wrong. UI handlers parse text fields into the increment, sample size, trial count
 * and acceptable failure rate, and set the dgafOk and sampleSizeOK flags. The choose methods set
 * the static chosenCure and size the two wheel images. AttemptSimulation calls Simulate only when
 * a cure is chosen and both flags are true. Simulate runs 100 rounds in one call, fills
 * incorrectPercentages and the line chart, then starts WaitForAnim, which after a delay shows the
 * cured and uncured totals gathered during the run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using AwesomeCharts;

public class Calculator : MonoBehaviour
{
    public enum ChosenCure 
    {
        ZOMBGONE,
        CERETREXONE,
        NULL
    }

    public enum ZomBGoneResults
    {
        EFFECTIVE,
        LESSEFFECTIVE,
        INEFFECTIVE
    }

    public enum CeretrexoneResults
    {
        EFFECTIVE,
        LESSEFFECTIVE,
        INEFFECTIVE
    }

    /// <summary>
    /// Shared by all Calculator instances; while it is NULL, AttemptSimulation refuses to run until
    /// a choose method sets it.
    /// </summary>
    public static ChosenCure chosenCure = ChosenCure.NULL;
    public static ZomBGoneResults zomBGoneResults;
    public static CeretrexoneResults ceretrexoneResults;

    public Animator wheelAnim;
    public Image zomBGoneWheel;
    public Image ceretrexoneWheel;

    public Animator calculatorAnim;

    /// <summary>
    /// Set by UpdateIncrement and UpdateSampleSize. Both start false, so nothing runs until each
    /// input has held a positive integer.
    /// </summary>
    private bool dgafOk;
    private bool sampleSizeOK;
    public int highestAcceptableFailureRate;

    public Text chosenCureText;

    public int constant = 100;
    /// <summary>
    /// Copy of constant taken at the start of Simulate and used as the trial count for every round
    /// of that run.
    /// </summary>
    private int constantStatic;
    public int sampleSize;
    /// <summary>
    /// Mirror of sampleSize set in UpdateSampleSize. The roll loops use it, while the interval math
    /// divides by sampleSize.
    /// </summary>
    private int totalSampleSize;

    /// <summary>
    /// Roll thresholds in percent: a roll from 0 to 99 passes when it is below the value. Simulate
    /// sets both and raises each by one per round.
    /// </summary>
    public int zomBGonePercentage;
    public int otherZomBGonePercentage;
    public float zomBGoneSampleProportion;

    public int ceretrexonePercentage;
    public int otherCeretrexonePercentage;
    public float ceretrexoneSampleProportion;

    public float confidenceIntervalLow;
    public float confidenceIntervalHigh;
    public int increment;
    private int lowerIncrement;
    private int higherIncrement;
    private int randomNumber;

    public int zomBGoneScore;
    public int zomBGoneInverseScore;
    public int ceretrexoneScore;
    public int ceretrexoneInverseScore;

    /// <summary>
    /// Cure counts summed over every trial of a run; the plain scores are zeroed after each trial.
    /// WaitForAnim derives the uncured counts from these.
    /// </summary>
    public int zomBGoneScoreStatic;
    public int ceretrexoneScoreStatic;
    public int inverseZomBGoneScoreStatic;
    public int inverseCeretrexoneScoreStatic;

    public Text dgafText;
    public Text highestAcceptableFailureRateText;
    public Text sampleSizeText;
    public Text simulationRunTimeText;
    public Text incrementText;
    public Text highestFailureRateText;
    public Text totalRoundsText;
    public Text ratesticianText;
    public Text zomBGoneTrough_Cured;
    public Text zomBGoneTrough_Uncured;
    public Text ceretrexoneTrough_Cured;
    public Text ceretrexoneTrough_Uncured;

    public GameObject noDataText;

    public int timesRight;
    public int timesWrong;

    /// <summary>
    /// Trials judged wrong or right across the whole run. They are not reset between rounds, so
    /// each entry in incorrectPercentages is a running total.
    /// </summary>
    public int timesRightOverall;
    public int timesWrongOverall;

    /// <summary>
    /// WaitForAnim activates indices 0 to 3 of each pile, so every array needs at least four
    /// entries.
    /// </summary>
    public GameObject[] zomBGoneUncuredPile;
    public GameObject[] zomBGoneCuredPile;

    public GameObject[] ceretrexoneUncuredPile;
    public GameObject[] ceretrexoneCuredPile;

    /// <summary>
    /// One entry per round, 100 in all, holding the cumulative percent of trials judged wrong;
    /// drawn as the chart line.
    /// </summary>
    public List<float> incorrectPercentages;

    public LineChart dataChart;

    public void AttemptSimulation()
    {
        // Each failing condition logs on its own, so one call can print several messages.
        if(chosenCure != ChosenCure.NULL && dgafOk == true && sampleSizeOK == true)
        {
            Simulate();
        }
        if(chosenCure == ChosenCure.NULL)
        {
            Debug.Log("No cure chosen!");
        }
        if(dgafOk == false)
        {
            Debug.Log("Invalid DGAF!");
        }
        if(sampleSizeOK == false)
        {
            Debug.Log("Invalid Sample Size!");
        }
    }

    /// <summary>
    /// Checks no flags itself, so AttemptSimulation is the gate. All rounds run synchronously in
    /// this call; only the display of totals is deferred to WaitForAnim.
    /// </summary>
    public void Simulate()
    {
        zomBGoneTrough_Cured.text = "0";
        zomBGoneTrough_Uncured.text = "0";
        ceretrexoneTrough_Cured.text = "0";
        ceretrexoneTrough_Uncured.text = "0";

        wheelAnim.SetTrigger("StartSimulation");
        calculatorAnim.SetTrigger("StartSimulating");
        noDataText.SetActive(false);
        constantStatic = constant;

        // Run-wide tallies are zeroed here; the per-trial cure scores are zeroed at the end of
        // each trial instead.
        zomBGoneInverseScore = 0;
        ceretrexoneInverseScore = 0;
        timesRight = 0;
        timesWrong = 0;

        timesRightOverall = 0;
        timesWrongOverall = 0;

        zomBGoneScoreStatic = 0;
        ceretrexoneScoreStatic = 0;

        incorrectPercentages.Clear();

        // Every pile object is hidden so WaitForAnim starts from an empty display.
        foreach(GameObject g in zomBGoneCuredPile)
        {
            g.SetActive(false);
        }
        foreach(GameObject g in zomBGoneUncuredPile)
        {
            g.SetActive(false);
        }
        foreach(GameObject g in ceretrexoneCuredPile)
        {
            g.SetActive(false);
        }
        foreach(GameObject g in ceretrexoneUncuredPile)
        {
            g.SetActive(false);
        }

        // The chosen cure starts increment points above the other. With increment 5 and ZOMBGONE,
        // ZomBGone passes on rolls 0 to 5 (6%) and Ceretrexone only on 0 (1%), a true gap of 5
        // points.
        if (chosenCure == ChosenCure.ZOMBGONE)
        {
            zomBGonePercentage = 1 + increment;
            ceretrexonePercentage = 1;
            higherIncrement = zomBGonePercentage;
            lowerIncrement = ceretrexonePercentage;
        }
        if (chosenCure == ChosenCure.CERETREXONE)
        {
            zomBGonePercentage = 1;
            ceretrexonePercentage = 1 + increment;
            higherIncrement = ceretrexonePercentage;
            lowerIncrement = zomBGonePercentage;
        }
        // simulation begins here
        for (int i = 0; i < 100; i++)
        {
            // Each of the 100 rounds runs constantStatic trials. Both percentages rise by one per
            // round, so once one reaches 100 every roll for it passes; with increment 5 the chosen
            // cure gets there in round 94 (6 + 94).
            for (int j = 0; j < constantStatic; j++)
            {
                // Reset for each trial, so each trial is judged on its own rolls.
                timesWrong = 0;
                timesRight = 0;

                // do the rolls.
                for (int k1 = 0; k1 < totalSampleSize; k1++ )
                {
                    // The int overload of Random.Range excludes its maximum, so rolls are 0..99.
                    // "< percentage" passes percentage of the 100 values, e.g. percentage 1
                    // passes 0.
                    randomNumber = Random.Range(0, 100);
                    if (randomNumber < zomBGonePercentage)
                    {
                        zomBGoneScore++;
                        zomBGoneScoreStatic++;
                    }
                    // Only for the chosen cure, a roll adds to timesRight when the passes so far
                    // are at least the roll's index; at index 0 this always holds.
                    if (zomBGoneScore >= k1 && chosenCure == ChosenCure.ZOMBGONE)
                    {
                        timesRight++;
                    }
                    // Recomputed every roll. After the loop it holds passes over totalSampleSize,
                    // e.g. 6 passes in 100 rolls gives 0.06.
                    zomBGoneSampleProportion = (float)zomBGoneScore / (float)totalSampleSize;
                }

                // Same rolls for the other cure, adding to the same timesRight as the loop above.
                for (int k2 = 0; k2 < totalSampleSize; k2++)
                {
                    randomNumber = Random.Range(0, 100);
                    if (randomNumber < ceretrexonePercentage)
                    {
                        ceretrexoneScore++;
                        ceretrexoneScoreStatic++;
                    }
                    if (ceretrexoneScore >= k2 && chosenCure == ChosenCure.CERETREXONE)
                    {
                        timesRight++;
                    }
                    ceretrexoneSampleProportion = (float)ceretrexoneScore / (float)totalSampleSize;
                }
               

                // confidence interval time
                float zomBGonePSqrt = Mathf.Sqrt(zomBGoneSampleProportion * (1 - zomBGoneSampleProportion) / sampleSize);
                float ceretrexonePSqrt = Mathf.Sqrt(ceretrexoneSampleProportion * (1 - ceretrexoneSampleProportion) / sampleSize);
                // Standard errors of each proportion and of their difference. With 0.06, 0.01 and
                // sampleSize 100, 0.0237 and 0.0099 combine to about 0.0257, which times 1.96
                // gives about 0.0505.
                float zomBGoneCeretrexoneSqrt = Mathf.Sqrt((zomBGonePSqrt * zomBGonePSqrt) + (ceretrexonePSqrt * ceretrexonePSqrt));

                // A 95% interval, using the normal value 1.96, for the chosen cure's proportion
                // minus the other's. Continuing the example, 0.05 ± 0.0505 gives about −0.0005 to
                // 0.1005, which holds 0.05 for increment 5.
                if (chosenCure == ChosenCure.ZOMBGONE)
                {
                    confidenceIntervalLow = zomBGoneSampleProportion - ceretrexoneSampleProportion - zomBGoneCeretrexoneSqrt * 1.96f;
                    confidenceIntervalHigh = zomBGoneSampleProportion - ceretrexoneSampleProportion + zomBGoneCeretrexoneSqrt * 1.96f;
                }
                
                if (chosenCure == ChosenCure.CERETREXONE)
                {
                    confidenceIntervalLow = ceretrexoneSampleProportion - zomBGoneSampleProportion - zomBGoneCeretrexoneSqrt * 1.96f;
                    confidenceIntervalHigh = ceretrexoneSampleProportion - zomBGoneSampleProportion + zomBGoneCeretrexoneSqrt * 1.96f;
                }
                

                // Counts when the interval holds the true difference, the increment as a proportion.
                if (increment / 100f > confidenceIntervalLow && increment / 100f < confidenceIntervalHigh)
                {
                    timesRight++;
                }
                
                // Whatever is not counted right out of sampleSize is counted wrong. A trial is
                // wrong overall when timesRight is below half of sampleSize and right when above;
                // exactly half counts in neither tally.
                timesWrong = sampleSize - timesRight;
                
                if(timesWrong > timesRight)
                {
                    timesWrongOverall++;
                }

                if(timesRight > timesWrong)
                {
                    timesRightOverall++;
                }

                // Zeroing here keeps this trial's passes out of the next trial's proportions.
                zomBGoneScore = 0;
                ceretrexoneScore = 0;
            }
            // Built from the run-wide tallies, so the value is cumulative, e.g. 30 wrong and 70
            // right gives 30. If no trial has yet been judged either way, the float division
            // yields NaN.
            float sumOfIncorrect = ((float)timesWrongOverall / (timesRightOverall + timesWrongOverall)) * 100;
            incorrectPercentages.Add(sumOfIncorrect);
            zomBGonePercentage++;
            ceretrexonePercentage++;
        }
        // The list always holds 100 entries at this point, so Max and Min have input.
        float highestFailureRateFinder = incorrectPercentages.Max();
        float lowestRateFinder = incorrectPercentages.Min();

        // The coroutine's delayed part runs after this method returns, so the texts below are set
        // first.
        StartCoroutine(WaitForAnim());
        Debug.Log("Highest Failure Rate: " + highestFailureRateFinder.ToString());
        highestFailureRateText.text = "Highest Failure Rate: " + highestFailureRateFinder.ToString() + "%";
        // sampleSize × 2 cures × constant × 100 rounds. For 10, 100 and 5 that is 10 × 2 × 100 ×
        // 100 = 200000.
        totalRoundsText.text = "Simulation run " + (sampleSize * 2 * constant * 100).ToString() + " times.";

        // When the two rates are equal, neither branch runs and the text keeps its earlier value.
        if (highestFailureRateFinder > highestAcceptableFailureRate)
        {
            ratesticianText.text = "Your Acceptable Failure Rate is lower than the highest failure rate! Adjust your resources?";
        }
        if (highestFailureRateFinder < highestAcceptableFailureRate)
        {
            ratesticianText.text = "Your Acceptable Failure Rate is too high! Consider adjusting your simulation?";
        }

        // for the sake of visualizing the graph, we need to ensure that the min and max are actually the min and max. (logically.)

        dataChart.GridConfig.VerticalLinesCount = 100;
        // Grid and label counts are truncated to whole percent while the top bound rounds up. A
        // highest rate of 12.4 gives a top of 13 with 12 lines and labels; the bottom truncates
        // the lowest rate.
        dataChart.GridConfig.HorizontalLinesCount = (int)highestFailureRateFinder;
        dataChart.AxisConfig.VerticalAxisConfig.Bounds.Max = Mathf.CeilToInt(highestFailureRateFinder);
        dataChart.AxisConfig.VerticalAxisConfig.Bounds.Min = (int)lowestRateFinder;
        dataChart.AxisConfig.HorizontalAxisConfig.Bounds.Max = 100;
        dataChart.AxisConfig.VerticalAxisConfig.LabelsCount = (int)highestFailureRateFinder;

        // okie doke, this is where the fun begins! this is where we visualize all those entries we added earlier and actually view the line.
        LineDataSet dataSet = new LineDataSet();
        // X positions run 1 to 100, one per round, matching the horizontal bound of 100.
        int i3 = 1;

        foreach (float f in incorrectPercentages)
        {
            dataSet.AddEntry(new LineEntry((float)i3, f));
            i3 = i3 + 1;
        }
        dataSet.LineColor = Color.white;

        dataSet.LineThickness = 4f;

        dataSet.UseBezier = false;

        // The previous run's line is cleared first, so only this run is drawn.
        dataChart.GetChartData().DataSets.Clear();
        dataChart.GetChartData().DataSets.Add(dataSet);

        

        dataChart.SetDirty();
    }

    /// <summary>
    /// Waits 10 seconds of game time, which follows Time.timeScale, then fills the trough texts and
    /// piles and fires ShowResults.
    /// </summary>
    IEnumerator WaitForAnim()
    {
        yield return new WaitForSeconds(10);

        // Uncured is the roll count for one cure over the 100 rounds minus its cures. For 10, 100
        // and 5 that is 100000 − cures.
        inverseZomBGoneScoreStatic = sampleSize * constant * 100 - zomBGoneScoreStatic;
        inverseCeretrexoneScoreStatic = sampleSize * constant * 100 - ceretrexoneScoreStatic;

        // Cured at least as many as uncured shows cured pile 3 and uncured pile 0; cured at most
        // as many shows cured 1 and uncured 2. When the counts are equal, both pairs turn on.
        if (zomBGoneScoreStatic >= inverseZomBGoneScoreStatic)
        {
            zomBGoneCuredPile[3].SetActive(true);
            zomBGoneUncuredPile[0].SetActive(true);
        }
        if (zomBGoneScoreStatic <= inverseZomBGoneScoreStatic)
        {
            zomBGoneCuredPile[1].SetActive(true);
            zomBGoneUncuredPile[2].SetActive(true);
        }

        if (ceretrexoneScoreStatic >= inverseCeretrexoneScoreStatic)
        {
            ceretrexoneCuredPile[3].SetActive(true);
            ceretrexoneUncuredPile[0].SetActive(true);
        }
        if (ceretrexoneScoreStatic <= inverseCeretrexoneScoreStatic)
        {
            ceretrexoneCuredPile[1].SetActive(true);
            ceretrexoneUncuredPile[2].SetActive(true);
        }

        zomBGoneTrough_Cured.text = zomBGoneScoreStatic.ToString();
        zomBGoneTrough_Uncured.text = inverseZomBGoneScoreStatic.ToString();
        ceretrexoneTrough_Cured.text = ceretrexoneScoreStatic.ToString();
        ceretrexoneTrough_Uncured.text = inverseCeretrexoneScoreStatic.ToString();


        calculatorAnim.SetTrigger("ShowResults");
    }

    public void chooseZomBGone()
    {
        chosenCure = ChosenCure.ZOMBGONE;
        Debug.Log("Chosen Cure: ZomBGone");
        chosenCureText.text = "Chosen Cure: ZomBGone";
        // The cure check always passes after the assignment above, so only dgafOk decides.
        // Increment 5 fills this wheel to 0.06 and the other to 0.01, the same odds Simulate
        // starts with.
        if(chosenCure == ChosenCure.ZOMBGONE && dgafOk == true)
        {
            zomBGoneWheel.fillAmount = (float)(increment + 1) / 100;
            ceretrexoneWheel.fillAmount = 0.01f;
            Debug.Log("ZomBGone Fill Amount: " + zomBGoneWheel.fillAmount.ToString() + "; CereTrexone Fill Amount: " + ceretrexoneWheel.fillAmount.ToString());
        }
    }

    public void chooseCeretrexone()
    {
        chosenCure = ChosenCure.CERETREXONE;
        Debug.Log("Chosen Cure: Ceretrexone");
        chosenCureText.text = "Chosen Cure: Ceretrexone";
        // Same as chooseZomBGone with the wheels swapped.
        if (chosenCure == ChosenCure.CERETREXONE && dgafOk == true)
        {
            ceretrexoneWheel.fillAmount = (float)(increment + 1) / 100;
            Debug.Log("Updating wheel value");
            zomBGoneWheel.fillAmount = 0.01f;
            Debug.Log("Updating wheel value");
            Debug.Log("ZomBGone Fill Amount: " + zomBGoneWheel.fillAmount.ToString() + "; CereTrexone Fill Amount: " + ceretrexoneWheel.fillAmount.ToString());
        }
    }

    public void UpdateConstant(string newVal)
    {
        // A failed parse keeps the previous constant.
        if (!int.TryParse(newVal, out int parsed)) { return; }
        constant = parsed;
        // constantStatic is refreshed here too, but Simulate copies constant again when it starts.
        constantStatic = constant;
    }

    public void UpdateIncrement()
    {
        // TryParse writes straight into increment, so a failed parse leaves it at 0.
        int.TryParse(dgafText.text, out increment);
        // Zero or a failed parse makes the increment invalid; dgafOk starts false.
        if(increment <= 0)
        {
            dgafOk = false;
        }
        if(increment > 0)
        {
            dgafOk = true;
        }

        // Wheel sizing matches the choose methods, so a new increment updates the wheels at once.
        // While the increment is invalid, the wheels keep their last fill.
        if (chosenCure == ChosenCure.ZOMBGONE && dgafOk == true)
        {
            zomBGoneWheel.fillAmount = (float)(increment + 1) / 100;
            ceretrexoneWheel.fillAmount = 0.01f;
            Debug.Log("ZomBGone Fill Amount: " + zomBGoneWheel.fillAmount.ToString() + "; CereTrexone Fill Amount: " + ceretrexoneWheel.fillAmount.ToString());
        }
        if (chosenCure == ChosenCure.CERETREXONE && dgafOk == true)
        {
            ceretrexoneWheel.fillAmount = (float)(increment + 1) / 100;
            Debug.Log("Updating wheel value");
            zomBGoneWheel.fillAmount = 0.01f;
            Debug.Log("Updating wheel value");
            Debug.Log("ZomBGone Fill Amount: " + zomBGoneWheel.fillAmount.ToString() + "; CereTrexone Fill Amount: " + ceretrexoneWheel.fillAmount.ToString());
        }
        // With no cure chosen, both wheels are emptied.
        if (chosenCure == ChosenCure.NULL && dgafOk == true)
        {
            zomBGoneWheel.fillAmount = 0f;
            ceretrexoneWheel.fillAmount = 0f;
            Debug.Log("ZomBGone Fill Amount: " + zomBGoneWheel.fillAmount.ToString() + "; CereTrexone Fill Amount: " + ceretrexoneWheel.fillAmount.ToString());
        }
    }

    public void UpdateHighestAcceptableFailureRate()
    {
        // Unlike UpdateConstant, a failed parse here sets the rate to 0, since TryParse writes 0
        // to its output on failure.
        int.TryParse(highestAcceptableFailureRateText.text, out highestAcceptableFailureRate);
    }

    public void UpdateSampleSize()
    {
        int.TryParse(sampleSizeText.text, out sampleSize);
        // The roll loops read totalSampleSize, so it is updated together with sampleSize.
        totalSampleSize = sampleSize;
        if(sampleSize <= 0)
        {
            sampleSizeOK = false;
        }
        if(sampleSize > 0)
        {
            sampleSizeOK = true;
        }
    }

    public void IncreaseWheels()
    {
    }

}
