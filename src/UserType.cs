/// <summary>
/// NewUser is zero, so an unset user type means new user.
/// </summary>
public enum UserType
{
    //新用户
    NewUser = 0,
    //老用户
    OldUser = 1,
}
