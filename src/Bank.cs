/// <summary>
/// The player's coins
/// </summary>
public class Bank
{
    /// <summary>
    /// Created on the first GetInstance call and shared from then on.
    /// </summary>
    static Bank instance;
    int balance;

    public static Bank GetInstance()
    {
        if (instance == null)
        {
            instance = new Bank();
        }

        return instance;
    }

    public int GetCoinBalance()
    {
        return balance;
    }

    /// <summary>
    /// Replaces the balance outright, while Deposit and Withdraw add to or subtract from it without
    /// any bounds check.
    /// </summary>
    public void SetBankBalance(int coins)
    {
        balance = coins;
    }

    public void Deposit(int coins)
    {
        balance += coins;
    }

    public void Withdraw(int coins)
    {
        balance -= coins;
    }
}
