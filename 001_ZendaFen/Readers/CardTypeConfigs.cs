using HidGlobal.OK.Readers.AViatoR;
using HidGlobal.OK.Readers.Components;

public sealed class IClassConfig : ConfigurableItem, IConfigurable
{
    private readonly OK5422ContactlessSlotConfiguration configuration = new OK5422ContactlessSlotConfiguration();

    public override string EnableMode
    {
        get
        {
            return enableMode;
        }
        set
        {
            enableMode = value;
            Enabled = configuration.iClassConfiguration.Enable.TranslateGetResponse(value);
        }
    }
}

public sealed class Iso15693Config : ConfigurableItem, IConfigurable
{
    private readonly OK5022ContactlessSlotConfiguration configuration = new OK5022ContactlessSlotConfiguration();

    public override string EnableMode
    {
        get
        {
            return enableMode;
        }
        set
        {
            enableMode = value;
            Enabled = configuration.Iso15693Configuration.Enable.TranslateGetResponse(value);
        }
    }
}

public sealed class FelicaConfig : ConfigurableItem, IConfigurable
{
    private readonly OK5022ContactlessSlotConfiguration configuration = new OK5022ContactlessSlotConfiguration();

    private BaudRate baudRate;

    public override string EnableMode
    {
        get
        {
            return enableMode;
        }
        set
        {
            enableMode = value;
            Enabled = configuration.FelicaConfiguration.Enable.TranslateGetResponse(value);
        }
    }

    public void BaudRateName(string response)
    {
        try
        {
            baudRate = configuration.FelicaConfiguration.RxTxBaudRate.TranslateGetResponse(response);
        }
        catch (System.ArgumentException)
        {
            baudRate = new BaudRate();
        }
    }

    public BaudRate BaudRate()
    {
        return baudRate;
    }
}
