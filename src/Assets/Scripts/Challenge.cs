/// <summary>
/// Holds one integer type, which defaults to 1, with a getter and a setter.
/// </summary>
public class Challenge
{
    private int type;

    public Challenge(int type)
    {
        this.type = type;
    }

    public Challenge()
    {
        this.type = 1;
    }

    public void setType(int type)
    {
        this.type = type;
    }

    public int getType()
    {
        return this.type;
    }
}
