using System;
using System.Collections.Generic;

public sealed partial class Profile
{
    public List<DeviceInfoRecord> li => Items;

    public List<DeviceInfoRecord> st => Items;

    public List<DeviceInfoRecord> rt => Items;
}
