/*
 * Guard helpers that return silently when a check passes and otherwise throw at once, with a
 * message naming the argument or expression. Argument checks throw ArgumentException or one of its
 * subclasses; AssertTrue and AssertFalse throw InvalidOperationException instead.
 */
using System;
using System.IO;

namespace com.mivenia.framework.common {
    public static class Assert {
        #region Public Methods
        public static void AssertNotNull(object argument, string argumentName) {
            if (argument == null) {
                string msg = string.Format("Argument '{0}' must not be null", argumentName);
                throw new System.ArgumentNullException(argumentName, msg);
            }
        }

        public static void AssertNotEmpty(string argument, string argumentName) {
            // A null argument is not caught here: reading Length on it throws
            // NullReferenceException, so AssertNotNullOrEmpty is the check that covers both cases.
            if (argument.Length == 0) {
                string msg = string.Format("String argument '{0}' must not be empty", argumentName);
                throw new ArgumentException(msg, argumentName);
            }
        }

        public static void AssertNotNullOrEmpty(string argument, string argumentName) {
            if (string.IsNullOrEmpty(argument)) {
                string msg = string.Format("String argument '{0}' must not be empty nor null", argumentName);
                throw new ArgumentException(msg, argumentName);
            }

        }

        public static void AssertInsideRange(int argument, string argumentName, int lower, int upper) {
            // Both bounds are inclusive: with lower 1 and upper 10, the value 10 passes and 11
            // throws.
            if (argument < lower || argument > upper) {
                string message = string.Format("Must be between {0} and {1}", lower, upper);
                throw new ArgumentOutOfRangeException(argumentName, argument, message);
            }
        }

        public static void AssertInsideRange(double argument, string argumentName, double lower, double upper) {
            // A NaN argument makes both comparisons false and therefore passes.
            if (argument < lower || argument > upper) {
                string message = string.Format("Must be between {0} and {1}", lower, upper);
                throw new ArgumentOutOfRangeException(argumentName, argument, message);
            }
        }

        public static void AssertValidEnum(object argument, Type argumentType) {
            // Enum.IsDefined only accepts single declared values, so an or-combination of flags is
            // rejected; the exception carries just the type name.
            if (!Enum.IsDefined(argumentType, argument)) {
                throw new System.ArgumentException(argumentType.Name);
            }
        }

        public static void AssertFileExists(string fileName) {
            // File.Exists also returns false for null, empty or inaccessible paths, so each of
            // those throws as well.
            if (!System.IO.File.Exists(fileName))
                throw new System.ArgumentException(String.Format("The file with the name '{0}' does not exist", fileName));
        }

        public static void AssertTrue(bool expression, string expressionAsString) {
            if (expression == false) {
                string message = string.Format("The expression '{0}' is false but needs to be true", expressionAsString);
                throw new System.InvalidOperationException(message);
            }
        }

        public static void AssertFalse(bool expression, string expressionAsString) {
            if (expression) {
                string message = string.Format("The expression '{0}' is true but needs to be false", expressionAsString);
                throw new System.InvalidOperationException(message);
            }
        }
        #endregion
    }
}
