using System.Collections.Generic;

/// <summary>
/// The least-squares line of y over x. With fewer than two points the slope is NaN.
/// </summary>
public class Trendline {
	public float Slope { get; private set; }

	public Trendline(IList<float> yAxisValues, IList<int> xAxisValues) {
		int count = yAxisValues.Count;
		float xMean = 0f;
		float yMean = 0f;
		for (int i = 0; i < count; i++) {
			xMean += xAxisValues[i] / (float)count;
			yMean += yAxisValues[i] / count;
		}

		float sumXY = 0f;
		float sumXX = 0f;
		for (int i = 0; i < count; i++) {
			sumXY += (xAxisValues[i] - xMean) * (yAxisValues[i] - yMean);
			sumXX += (xAxisValues[i] - xMean) * (xAxisValues[i] - xMean);
		}
		Slope = sumXY / sumXX;
	}
}
