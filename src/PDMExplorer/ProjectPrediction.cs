/*
 * Label paired with a probability that reads NaN until one is assigned.
 */
namespace PDMExplorer;

public class ProjectPrediction
{
    private string label;
    private double probability = double.NaN;

    public string Label
    {
        get => label;
        set => label = value;
    }

    public double Probability
    {
        get => probability;
        set => probability = value;
    }
}
