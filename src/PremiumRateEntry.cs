using System;
using System.Collections.Generic;

internal sealed class PremiumRateEntry : CompositeKey
{
  public PremiumRateEntry()
  {
    this.Version = 4;
    this.Weights = new Dictionary<Category, Dictionary<int, float>>
    {
      {
        Category.Compact,
        new Dictionary<int, float>
        {
          {
            0,
            0.039f
          },
          {
            1,
            0.013f
          },
          {
            2,
            0.00325f
          }
        }
      },
      {
        Category.Narrow,
        new Dictionary<int, float>
        {
          {
            1,
            0.012f
          },
          {
            2,
            0.00031f
          }
        }
      }
    };
  }
}
