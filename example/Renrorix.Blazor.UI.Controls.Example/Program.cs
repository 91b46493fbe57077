/*
 * Starts the web app with interactive server rendering and registers the UI event hub, toast
 * service and dialog service.
 */
using Renrorix.Blazor.UI.Controls.Example.Components;
using Renrorix.Blazor.UI.Controls.Interfaces;
using Renrorix.Blazor.UI.Controls.Services;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
// Scoped, so each circuit gets its own instances.
builder.Services.AddScoped<RenrorixUiEvents>();
builder.Services.AddScoped<IToastService, ToastService>();
builder.Services.AddScoped<IDialogService, DialogService>();

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
