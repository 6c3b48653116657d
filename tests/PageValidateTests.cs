/*
 * Checks PageValidate's format rules on sample strings. The integer check takes no sign while the
 * signed form takes a leading minus, and decimals accept whole numbers but reject a second point.
 * The signed decimal form also needs a digit before the point. The samples also cover
 * Chinese-character detection, e-mail addresses, where a domain without a dot is refused, and
 * date-time text with an impossible month and day.
 */
using valvovo;
using Xunit;

public class PageValidateTests
{
    [Fact]
    public void NumberRules()
    {
        Assert.True(PageValidate.IsNumber("0123"));
        Assert.False(PageValidate.IsNumber("-12"));
        Assert.True(PageValidate.IsNumberSign("-12"));
        Assert.False(PageValidate.IsNumberSign("1-2"));
        Assert.True(PageValidate.IsDecimal("12.50"));
        Assert.True(PageValidate.IsDecimal("5"));
        Assert.False(PageValidate.IsDecimal("12.5.0"));
        Assert.True(PageValidate.IsDecimalSign("+0.5"));
        Assert.True(PageValidate.IsDecimalSign("-5"));
        Assert.False(PageValidate.IsDecimalSign("+.5"));
    }

    [Fact]
    public void TextRules()
    {
        Assert.True(PageValidate.IsHasCHZN("abc会员"));
        Assert.False(PageValidate.IsHasCHZN("abc"));
        Assert.True(PageValidate.IsEmail("shop_01@example.com"));
        Assert.True(PageValidate.IsEmail("zhang.san@mail.example.com.cn"));
        Assert.False(PageValidate.IsEmail("shop@example"));
        Assert.True(PageValidate.IsDateTime("2008-05-08 22:23:01"));
        Assert.False(PageValidate.IsDateTime("2008-13-40"));
    }
}
