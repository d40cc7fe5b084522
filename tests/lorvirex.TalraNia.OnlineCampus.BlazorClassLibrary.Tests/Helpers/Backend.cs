/*
 * Hosts the backend Program in memory through WebApplicationFactory and copies the text of each
 * log call into a shared queue that tests can read. AddClients builds each domain HTTP client on
 * its own HttpClient from CreateClient, so calls reach the in-memory server, and registers them as
 * singletons in the caller's service collection.
 */
using System.Collections.Concurrent;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1AktionenWebApi;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

/// <summary>
/// The backend stand-in (stubs/OnlineCampus.WebApi), served in-process; its log lines are kept in <see cref="Log"/>.
/// </summary>
public class Backend : WebApplicationFactory<Program>
{
    /// <summary>
    /// The server may log from any thread, hence the concurrent queue; every logger the provider
    /// creates writes to this one queue.
    /// </summary>
    public ConcurrentQueue<string> Log { get; } = new();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
        => builder.ConfigureLogging(logging => logging.AddProvider(new LogCapture(Log)));

    /// <summary>Registers the domain layer's HTTP clients, as the host does, against this backend.</summary>
    public void AddClients(IServiceCollection services)
    {
        // CreateClient gives each client its own HttpClient aimed at the in-memory server, and it
        // starts the server on first use.
        services.AddSingleton(new TexteHttpClient(CreateClient()));
        services.AddSingleton<ITeilnehmerHttpClient>(new TeilnehmerHttpClient(CreateClient()));
        // Registered a second time as the concrete type, so this is a second, separate instance
        // next to the one behind ITeilnehmerHttpClient.
        services.AddSingleton(new TeilnehmerHttpClient(CreateClient()));
        services.AddSingleton<IDozentHttpClient>(new DozentHttpClient(CreateClient()));
        services.AddSingleton<IAktionenHttpClient>(new AktionenHttpClient(CreateClient()));
    }

    private sealed class LogCapture(ConcurrentQueue<string> log) : ILoggerProvider
    {
        public ILogger CreateLogger(string categoryName) => new LineLogger(log);
        public void Dispose() { }
    }

    private sealed class LineLogger(ConcurrentQueue<string> log) : ILogger
    {
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        /// <summary>
        /// Reports Information and above as enabled.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Information;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
            => log.Enqueue(formatter(state, exception));
    }
}
