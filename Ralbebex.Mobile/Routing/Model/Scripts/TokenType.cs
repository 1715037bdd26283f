/*
 * Token kinds for the boolean tokenizer and parser; the tokenizer shown emits only AndToken
 * through EmptyToken.
 */
namespace Ralbebex.Mobile.Routing.Model.Scripts
{
    public enum TokenType
    {
        AndToken = 0,
        OrToken,
        FalseToken,
        TrueToken,
        NegativeToken,
        OpenParenthesisToken,
        CloseParenthesisToken,
        EmptyToken,
        OperandToken,
        BooleanValueToken,
        ParenthesisToken,
        StringToken
    };
}
