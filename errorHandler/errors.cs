/*
 * Accumulates reported error messages in one buffer, answers whether any exist, and returns them
 * joined as one string.
 */
using System;
using System.Text;

namespace errorHandler {
    public class errors {
        StringBuilder sb;

        public errors() {
            sb = new StringBuilder();
        }

        public void reportError(String errorMessage) {
            // A blank line follows each message, so even an empty message makes errors exist.
            sb.Append(errorMessage + "\n\n");
        }

        public Boolean doErrorsExist() {
            if (sb.Length>0) {
                return true;
            }

            return false;
        }

        public String readErrors() {
            return sb.ToString();
        }
    }
}
