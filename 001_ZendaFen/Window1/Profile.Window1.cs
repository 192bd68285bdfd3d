using System;
using System.Collections.Generic;

public sealed partial class Profile
{
    public List<DeviceInfoRecord> li => alg;

    public List<DeviceInfoRecord> st => alg;

    public List<DeviceInfoRecord> rt => alg;

    public List<string> lk(ref IntPtr handle, byte key) => ali(ref handle, key);

    public string lk() => ali();
}
