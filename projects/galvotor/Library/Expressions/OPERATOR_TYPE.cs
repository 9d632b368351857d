using System.Runtime.CompilerServices;

namespace galvotor.Library.Expressions
{
    #region operator types enum

    /// <summary>
    /// Operator kinds for an expression parser; OPEN and CLOSE mark the bounds of a group.
    /// </summary>
    public enum OPERATOR_TYPE
    {
        /// <summary>
        /// unknown type
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// open parentheses
        /// </summary>
        OPEN,
        
        /// <summary>
        /// close parentheses
        /// </summary>
        CLOSE,

        /// <summary>
        /// unary operator with single operand on right and prefix format: OP A
        /// </summary>
        PREFIX_UNARY,

        /// <summary>
        /// unary operator with single operand on left and postfix format: A OP
        /// </summary>
        POST_UNARY,

        /// <summary>
        /// binary operator with a two operands and infix format: A OP B
        /// </summary>
        BINARY,
        
        /// <summary>
        /// ternary operator
        /// </summary>
        CONDITIONAL,

        /// <summary>
        /// assignment operator: A = B
        /// </summary>
        ASSIGN,
        
        /// <summary>
        /// A.B
        /// </summary>
        PRIMARY
    }

    #endregion

}
