/*
 * Starts the example app on a real Kestrel listener with fake logging added, reads the address it
 * bound, and launches a Chromium browser that tests reach through OpenPageAsync. InitializeAsync
 * must finish before OpenPageAsync or Logs is used, because both depend on the fields it sets.
 */
using System.Net;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Testing;
using Microsoft.Playwright;

namespace Substantive.Blazor.Experimental.Tests
{
    /// <summary>
    /// Serves the example app on 127.0.0.1 with its logs recorded, and opens Debian's Chromium
    /// through Playwright, once for all browser tests.
    /// </summary>
    public sealed class EditorDemoHost : IAsyncLifetime
    {
        private WebApplicationFactory<Program>? factory;
        private IPlaywright? playwright;
        private IBrowser? browser;
        private string baseAddress = string.Empty;

        /// <summary>
        /// Reads the collector from the factory's services, so it fails if called before
        /// InitializeAsync.
        /// </summary>
        public FakeLogCollector Logs => factory!.Services.GetFakeLogCollector();

        public async Task InitializeAsync()
        {
            factory = new WebApplicationFactory<Program>()
                .WithWebHostBuilder(builder => builder.ConfigureLogging(logging => logging.AddFakeLogging()));
            // Port 0 lets the operating system pick a free port. A real socket is needed because
            // an outside browser has to connect.
            factory.UseKestrel(options => options.Listen(IPAddress.Loopback, 0));
            factory.StartServer();
            // The port is only known once the server is bound, so the address is read back from
            // the started server.
            baseAddress = factory.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
            playwright = await Playwright.CreateAsync();
            // Launches the browser binary at a fixed system path rather than one Playwright
            // downloads.
            browser = await playwright.Chromium.LaunchAsync(new()
            {
                ExecutablePath = "/usr/bin/chromium",
                Args = ["--no-sandbox", "--disable-gpu", "--disable-background-networking", "--disable-component-update", "--disable-sync"],
            });
        }

        /// <summary>
        /// Opens the page and waits until the circuit is up and all three editors are mounted.
        /// </summary>
        public async Task<IPage> OpenPageAsync()
        {
            var page = await browser!.NewPageAsync();
            await page.GotoAsync(baseAddress);
            // Waiting for each editor's mounted element keeps tests from clicking or typing before
            // the editors have initialized.
            await page.Locator("#prosemirror .ProseMirror").WaitForAsync();
            await page.Locator("#quill .ql-editor").WaitForAsync();
            await page.Locator("#toastui .toastui-editor-md-container .ProseMirror").WaitForAsync();
            return page;
        }

        public async Task DisposeAsync()
        {
            // The null checks let disposal run even if InitializeAsync stopped partway through.
            if (browser is not null) await browser.DisposeAsync();
            playwright?.Dispose();
            if (factory is not null) await factory.DisposeAsync();
        }
    }
}
