/*
 * Tests the statistics calculator on a Calculator scene whose build adds a Calculator with its
 * empty public fields filled by Wired. Enter types the inputs into three text fields, then
 * AttemptSimulation runs, and the tests read the chart, troughs, labels and logs it leaves. A
 * separate test drives GraphZoom with scroll-wheel input, one frame per step.
 */
using System.Linq;
using AwesomeCharts;
using UnityEngine;
using Xunit;

// Job 13: the statistics calculator.
public class CalculatorTests : GameTest
{
    Calculator calculator;

    public CalculatorTests()
    {
        Load("Calculator", () => calculator = Wired(Add<Calculator>("Calculator")));
    }

    /// <summary>
    /// Each value is written to its text field before the matching Update call, so the calculator
    /// parses the text into its fields ahead of AttemptSimulation.
    /// </summary>
    void Enter(string increment, string sampleSize, string acceptableRate)
    {
        calculator.dgafText.text = increment;
        calculator.UpdateIncrement();
        calculator.sampleSizeText.text = sampleSize;
        calculator.UpdateSampleSize();
        calculator.highestAcceptableFailureRateText.text = acceptableRate;
        calculator.UpdateHighestAcceptableFailureRate();
    }

    [Fact]
    public void SimulatesOnlyWithACureAndDrawsTheFailureRates()
    {
        Enter("5", "10", "1000");
        calculator.AttemptSimulation();
        Assert.Contains("No cure chosen!", Engine.Logs);
        Assert.Empty(calculator.incorrectPercentages);

        calculator.chooseZomBGone();
        Assert.Equal(0.06f, calculator.zomBGoneWheel.fillAmount, 4);
        Assert.Equal(0.01f, calculator.ceretrexoneWheel.fillAmount, 4);
        calculator.AttemptSimulation();
        var rates = calculator.incorrectPercentages;
        Assert.Equal(100, rates.Count);
        var line = Assert.Single(calculator.dataChart.GetChartData().DataSets);
        Assert.Equal(rates, line.Entries.Select(e => e.Value));
        Assert.Equal(100f, line.Entries.Last().Position);
        // The vertical axis is rounded outward from the rates, so rates from 3.4 to 7.2 give
        // bounds of 3 and 8.
        Assert.Equal(Mathf.CeilToInt(rates.Max()), calculator.dataChart.AxisConfig.VerticalAxisConfig.Bounds.Max);
        Assert.Equal((int)rates.Min(), calculator.dataChart.AxisConfig.VerticalAxisConfig.Bounds.Min);
        Assert.True(calculator.dataChart.isDirty);
        Assert.Equal("Simulation run 200000 times.", calculator.totalRoundsText.text);
        Assert.StartsWith("Your Acceptable Failure Rate is too high", calculator.ratesticianText.text);

        Assert.Equal("0", calculator.zomBGoneTrough_Cured.text);
        Engine.Frame(1f, 10);
        Assert.Equal(calculator.zomBGoneScoreStatic.ToString(), calculator.zomBGoneTrough_Cured.text);
        // The troughs show their counts only after frames run, and cured plus uncured add up to
        // 100000.
        Assert.Equal((100000 - calculator.zomBGoneScoreStatic).ToString(), calculator.zomBGoneTrough_Uncured.text);
        // Wired filled the pile with four hidden objects, so index 3 is the last of them.
        Assert.True(calculator.zomBGoneCuredPile[3].activeSelf);

        // Each trial stands alone and counts when its interval holds the increment: with samples
        // of 4 and an increment of 20, about one trial in thirteen fails over the whole run.
        Enter("20", "4", "1000");
        calculator.AttemptSimulation();
        Assert.InRange(calculator.incorrectPercentages.Last(), 4f, 12f);
    }

    [Fact]
    public void BadInputsAreRefusedWithTheirReasons()
    {
        // The bad increment and the bad sample size each log their own reason, and an unparsable
        // rate leaves the field at 0, so no simulation runs.
        Enter("-2", "0", "x");
        calculator.AttemptSimulation();
        Assert.Contains("Invalid DGAF!", Engine.Logs);
        Assert.Contains("Invalid Sample Size!", Engine.Logs);
        Assert.Equal(0, calculator.highestAcceptableFailureRate);
        Assert.Empty(calculator.incorrectPercentages);
    }

    [Fact]
    public void TheScrollWheelZoomsTheGraphWithinItsBounds()
    {
        var zoom = Add<GraphZoom>("Graph");
        zoom.maxScale = 3f;
        zoom.thingToZoom = new GameObject("Chart");
        // The scale stays between 1 and maxScale: a scroll of 5 stops at 3 and a scroll of -9
        // stops at 1.
        foreach (var (scroll, scale) in new[] { (0.5f, 1f), (1f, 2f), (5f, 3f), (-9f, 1f) })
        {
            Engine.SetAxis("Mouse ScrollWheel", scroll);
            Engine.Frame();
            Assert.Equal(scale, zoom.thingToZoom.transform.localScale.x);
        }
    }
}
