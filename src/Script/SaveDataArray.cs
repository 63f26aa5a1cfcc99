/// <summary>
/// A fixed-length double array with a default fill value. The constructor creates times slots
/// filled with initNum. SetA_Init copies a loaded array in, truncating longer input and padding
/// shorter or null input with initNum, so a keeps its constructed length.
/// </summary>
public class SaveDataArray
{
    public double[] a;

    public double initNum;

    public int times;

    public SaveDataArray(double initNum, int times)
    {
        this.initNum = initNum;

        this.times = times;

        a = new double[times];

        for (int i = 0; i < times; i++)
        {
            a[i] = initNum;
        }
    }

    public void SetA_Init(double[] t)
    {
        if (t != null)
        {
            // For example, with times 4 and initNum -1, input {2,5} gives {2,5,-1,-1}.
            for (int i = 0; i < times; i++)
            {
                if (i < t.Length)
                {
                    a[i] = t[i];
                }
                else
                {
                    a[i] = initNum;
                }
            }
        }
        else
        {
            for (int i = 0; i < times; i++)
            {
                a[i] = initNum;
            }
        }
    }
}
