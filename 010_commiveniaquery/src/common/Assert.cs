using System;
using System.IO;

namespace com.mivenia.query.common {
    /// <summary>
    /// Allows the developer to state certain assumptions made on method arguments
    /// </summary>
    public static class Assert {
        /// <summary>
        /// Asserts whether an expression that is expected to be <code>true</code> is actually
        /// <code>true</code>. If the expression is <code>false</code> an exception is thrown.
        /// </summary>
        /// <param name="expression">The expression to check</param>
        /// <param name="expressionAsString">The expression as a <code>String</code>.</param>
        public static void AssertTrue(bool expression, string expressionAsString) {
            // expressionAsString is only used for the message and is never evaluated. A null text
            // formats as empty.
            if (!expression) {
                throw new InvalidOperationException(string.Format(
                    "The expression '{0}' is false but needs to be true",
                    expressionAsString));
            }
        }

        /// <summary>
        /// Asserts whether an expression that is expected to be <code>false</code> is actually
        /// <code>false</code>. If the expression is <code>true</code> an exception is thrown.
        /// </summary>
        /// <param name="expression">The expression to check</param>
        /// <param name="expressionAsString">The expression as a <code>String</code>.</param>
        public static void AssertFalse(bool expression, string expressionAsString) {
            if (expression) {
                throw new InvalidOperationException(string.Format(
                    "The expression '{0}' is true but needs to be false",
                    expressionAsString));
            }
        }

        /// <summary>
        /// Asserts whether an argument is not <code>null</code>. If the argument actually is
        /// <code>null</code> an <code>ArgumentNullException</code> is thrown.
        /// </summary>
        /// <param name="argument">The argument to check whether it is not <code>null</code></param>
        /// <param name="argumentName">The simple name of the argument to use in the error message
        /// - this is often the names of the method parameter.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Is thrown in case the <code>argument</code> is null
        /// </exception>
        public static void AssertNotNull(object argument, string argumentName) {
            if (argument == null) {
                string message = string.Format("Argument '{0}' must not be null",
                    argumentName);
                // ArgumentNullException takes the parameter name first and the message second.
                // ArgumentException below takes them the other way round. In both cases the name
                // ends up in ParamName.
                throw new ArgumentNullException(argumentName, message);
            }
        }

        /// <summary>
        ///  Asserts whether a string argument is not <code>String.Empty</code>, meaning it's
        ///  length is not <code>0</code>. If the string actually is <code>String.Empty</code>
        ///  then an <code>ArgumentException</code> is thrown.
        /// </summary>
        /// <param name="argument">The actual argument to check whether it is not
        /// <code>String.Empty</code></param>
        /// <param name="argumentName">The simple name of the argument to use in the error message
        /// - this is often the names of the method parameter.</param>
        /// <exception cref="System.ArgumentException">Is thrown in case the argument is
        /// <code>String.Empty</code></exception>
        public static void AssertNotEmpty(string argument, string argumentName) {
            // A null argument fails here with a NullReferenceException from Length, not with an
            // ArgumentException. AssertNotNullOrEmpty rejects both null and empty with an
            // ArgumentException.
            if (argument.Length == 0) {
                string message = string.Format("String argument '{0}' must not be empty",
                    argumentName);
                throw new ArgumentException(message, argumentName);
            }
        }

        /// <summary>
        ///  Asserts whether a string argument is not <code>null</code> and not empty. In any of
        /// these so called illegal cases an <code>ArgumentException</code> is thrown.
        /// </summary>
        /// <param name="argument">The actual argument to check</param>
        /// <param name="argumentName">The simple name of the argument to use in the error message
        /// - this is often the names of the method parameter.</param>
        /// <exception cref="System.ArgumentException">Is thrown in case the argument is
        /// <code>null</code> or <code>String.Empty</code></exception>
        public static void AssertNotNullOrEmpty(string argument, string argumentName) {
            // Whitespace-only strings pass. Only null and a length of 0 are rejected.
            if (string.IsNullOrEmpty(argument)) {
                string message = string.Format(
                    "String argument '{0}' must not be empty nor null",
                    argumentName);
                throw new ArgumentException(message, argumentName);
            }
        }

        /// <summary>
        /// Asserts whether the specified int <code>argument</code> lies inside the given range.
        /// Both boundaries are inclusive. If the given argument doesn't lie inside the specified
        /// range an <code>ArgumentOutOfRangeException</code> is thrown.
        /// </summary>
        /// <param name="argument">The argument to check</param>
        /// <param name="argumentName">The simple name of the argument to use in the error message
        /// - this is often the names of the method parameter.</param>
        /// <param name="lower">The lower boundary</param>
        /// <param name="upper">The upper boundary</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Is thrown if the
        /// <code>argument</code> does not lie inside the given range. Is also thrown if the
        /// <code>upper</code> boundary is smaller than the <code>lower</code> boundary</exception>
        public static void AssertInsideRange(int argument,  string argumentName,
            int lower, int upper) {
            // Both boundaries are inclusive: lower 1 and upper 10 accept 1 and 10 and reject 0 and
            // 11. If upper is below lower, no value can satisfy both sides, so every call throws.
            if (argument < lower || argument > upper) {
                string message = string.Format("Must be between {0} and {1}", lower, upper);
                // The actual value is stored in the exception and appended to its message.
                throw new ArgumentOutOfRangeException(argumentName, argument, message);
            }
        }

        /// <summary>
        /// Same as the method for integers but for doubles.
        /// </summary>
        /// <param name="argument">The argument to check</param>
        /// <param name="argumentName">The simple name of the argument to use in the error message
        /// - this is often the names of the method parameter.</param>
        /// <param name="lower">The lower boundary</param>
        /// <param name="upper">The upper boundary</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Is thrown if the
        /// <code>argument</code> does not lie inside the given range. Is also thrown if the
        /// <code>upper</code> boundary is smaller than the <code>lower</code> boundary</exception>
        public static void AssertInsideRange(double argument, string argumentName, double lower,
            double upper) {
            // NaN makes both comparisons false, so a NaN argument passes. The boundaries are
            // inclusive, so 1.0 passes for the range 1.0 to 2.0.
            if (argument < lower || argument > upper) {
                string message = string.Format("Must be between {0} and {1}", lower, upper);
                throw new ArgumentOutOfRangeException(argumentName, argument, message);
            }
        }

        /// <summary>
        /// Checks if a value of an enumeration corresponds to one of the constants of the
        /// enumeration.
        /// </summary>
        /// <exception cref="System.ArgumentException">Is thrown if the <code>argument</code> is no
        /// enumeration constant of the given <code>argumentType</code>
        /// </exception>
        /// <param name="argument">The actual argument to check</param>
        /// <param name="argumentType">The <code>Type</code> of the enumeration</param>
        public static void AssertValidEnum(object argument, Type argumentType) {
            // Enum.IsDefined throws an ArgumentNullException for a null argument. It throws an
            // ArgumentException when the argument is neither a name string nor a value of the enum
            // or its underlying type. An OR-combination of flag constants without a constant of
            // its own counts as undefined.
            if (!Enum.IsDefined(argumentType, argument)) {
                // The message holds only the enumeration's name, not the rejected value.
                throw new ArgumentException(argumentType.Name);
            }
        }

        /// <summary>
        /// Checks whether a file with the given file name exists.
        /// </summary>
        /// <exception cref="ArgumentException">Is thrown if the named file
        /// does not exist.</exception>
        /// <param name="fileName">Full name of the file.</param>
        public static void AssertFileExists(string fileName) {
            // File.Exists returns false instead of throwing for null, empty or malformed paths,
            // for directories and when permission is lacking. All of these end in this
            // ArgumentException.
            if (!File.Exists(fileName)) {
                throw new ArgumentException(string.Format(
                    "The file with the name '{0}' does not exist", fileName));
            }
        }

    }
}
