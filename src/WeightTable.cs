using System.Collections.Generic;

internal sealed class WeightTable : CompositeKey
{
    public WeightTable()
    {
        Version = 4;
        Weights = new Dictionary<Category, Dictionary<int, float>>
        {
            { Category.Compact, new Dictionary<int, float>() { { 0, .0390f }, { 1, .0130f }, { 2, .00325f } } },
            { Category.Narrow, new Dictionary<int, float>() { { 1, .0260f }, { 2, .00034f } } }
        };
    }
}
