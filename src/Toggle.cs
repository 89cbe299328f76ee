/// <summary>
/// Bird keeps one of these but uses none of it, so it holds nothing.
/// </summary>
public class Toggle
{
}
