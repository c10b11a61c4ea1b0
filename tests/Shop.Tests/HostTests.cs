/*
 * Renders two admin pages through the shared host and checks that each answers 200 OK with ASP.NET
 * view state and no server error page.
 */
using System.Net;
using Xunit;

namespace Shop.Tests;

[Collection("shop")]
public class HostTests(ShopFixture shop)
{
    [Theory]
    [InlineData("Admin/YX_readme.aspx")]
    [InlineData("Admin/YX_Amin_Top.aspx")]
    public async Task AdminPagesRenderThroughTheHost(string page)
    {
        var browser = shop.NewBrowser();
        var html = await browser.Get(page);
        Assert.Equal(HttpStatusCode.OK, browser.Status);
        Assert.Contains("__VIEWSTATE", html);
        Assert.DoesNotContain("Server Error", html);
    }
}
