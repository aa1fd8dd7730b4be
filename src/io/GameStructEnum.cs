/// <summary>
/// Declares four plain enums of named identifiers; all members outside TextType take implicit
/// values counting up from zero in declaration order.
/// </summary>
public enum MusicType
{
    menumusic,
    combo3,
    combo6
}
public enum SoundType
{
    /// <summary>
    /// Inserting or reordering members here shifts the numeric value of every later member.
    /// </summary>
    banker,
    btstart,
    chipanimation,
    countdowntimer,
    deal,
    havebull,
    lost,
    selectpoker,
    showpoker,
    start,
    wager,
    win,
    combo1win,
    combofail,
    bthavebull,
    btnonull,
    newRound,
    newSubRound,
    spcard,
    getstar,
    btselect,
    btplay,
    btconfirm,
    btcansel,
    thunder,
    winSlam
}
public enum TypeBonus
{
    Money,
    Yuanbao,
    Tip,
    Exp,
    Beauty
}
public enum TextType
{
    help0 = 0,
    /// <summary>
    /// Values are explicit and skip 1 through 3, so each member keeps its number even if members
    /// are reordered.
    /// </summary>
    inplaybullerr1 = 4,
    beautycost = 5,
    beautybuyphoto = 6,
    queryquit = 7,
    shopapple1 = 8,
    shopapple2 = 9,
    shopapple3 = 10,
    shopapple4 = 11,
    shopbuy = 12,
    shopbuytip = 13
}
