// Stand-in for the UnbiasedTime plug-in: the device clock. A host may set the device's date (as a phone's
// settings would); otherwise it is the machine's clock.
using System;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();

    public DateTime? deviceDate;

    public DateTime Now()
    {
        return deviceDate ?? DateTime.Now;
    }
}
