/*
 * Checks the password strength rules. Each case is built to break just one rule, and the expected
 * result is the first rule it breaks. The cases run from a blank string through to a password that
 * passes every rule as HighSecurity.
 */
using ServiceManagerApp;
using Xunit;

namespace ServiceManagerApp.Tests
{
    public class SecurityManagerTests
    {
        [Theory]
        [InlineData("", SecurityManager.PasswordStrength.Blank)]
        [InlineData("a1b2c3", SecurityManager.PasswordStrength.LengthUnderEight)]
        [InlineData("12345678", SecurityManager.PasswordStrength.NoLetters)]
        [InlineData("abcdefgh", SecurityManager.PasswordStrength.NoNumbers)]
        [InlineData("x9k2m7q4z", SecurityManager.PasswordStrength.LengthUnderTenAndNoSymbols)]
        [InlineData("xk7777qz!m", SecurityManager.PasswordStrength.RepeatedValue)]
        [InlineData("x9abcdz!m7", SecurityManager.PasswordStrength.ConsecutiveValue)]
        [InlineData("x9dcbaz!m7", SecurityManager.PasswordStrength.ConsecutiveValue)]
        [InlineData("x9qwerz!m7", SecurityManager.PasswordStrength.ConsecutiveKeboard)]
        [InlineData("x9ABAB!mz7", SecurityManager.PasswordStrength.IterativePatterns)]
        [InlineData("x9qaws!m7p", SecurityManager.PasswordStrength.NeighboringKeys)]
        [InlineData("x9password!", SecurityManager.PasswordStrength.ContainBadPassword)]
        [InlineData("x9PassWord!", SecurityManager.PasswordStrength.ContainBadPassword)]
        [InlineData("Tr7#kLm2@vQ", SecurityManager.PasswordStrength.HighSecurity)]
        public void CheckPasswordStrength_returns_the_first_rule_a_password_breaks(string password, SecurityManager.PasswordStrength expected)
        {
            Assert.Equal(expected, SecurityManager.CheckPasswordStrength(password));
        }

        [Fact]
        public void Shifted_keys_count_as_their_unshifted_neighbours()
        {
            // The 4 is the run length asked for; shifted symbols and upper-case letters must count
            // as the keys beneath them.
            Assert.True(SecurityManager.IsConsecutiveKey("x!@#$y", 4));
            Assert.True(SecurityManager.IsNeighboringValue("QAWS", 4));
        }
    }
}
