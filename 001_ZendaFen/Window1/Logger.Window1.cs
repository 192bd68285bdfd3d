using System.Reflection;
using System.Text;

public static partial class Logger
{
    public static object Get_Log(object state)
    {
        StringBuilder text = new StringBuilder();
        foreach (FieldInfo field in state.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            text.Append(field.Name).Append('=').Append(field.GetValue(state)).Append(' ');
        }
        return text.ToString().TrimEnd();
    }
}
