namespace Ralbebex.Mobile.Routing.Model.Scripts
{
    /// <summary>
    /// Values follow declaration order from OperandToken = 0, so reordering changes any stored or
    /// compared numbers.
    /// </summary>
    public enum TokenType
    {
        OperandToken = 0,
        OrToken,
        AndToken,
        BooleanValueToken,
        TrueToken,
        FalseToken,
        ParenthesisToken,
        CloseParenthesisToken,
        OpenParenthesisToken,
        NegativeToken,
        StringToken,
        EmptyToken
    }

}
