/// <summary>
/// Something another player did to this one since the last reply (an attack or a steal).
/// </summary>
public class NewsItem
{
    public NewsType Type;
    public SimplePlayer ByWhom;
    public StealData StealData;
}
