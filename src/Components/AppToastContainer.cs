/*
 * Shows toasts raised by IToastService. Each OnShow call adds a ToastItem under a new Guid, moves
 * its CSS class from none to "active" and back, then removes it. The render lists current items
 * newest first. The subscription made in OnInitialized is removed in Dispose.
 */
using System.Collections.Concurrent;
using Renrorix.Blazor.UI.Controls.Interfaces;
using Renrorix.Blazor.UI.Controls.Models.Toast;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppToastContainer : ComponentBase, IDisposable
{
    private const string CssScope = "b-71mkz4l4ar";

    [Inject]
    public IToastService ToastService { get; set; } = null!;

    /// <summary>
    /// A fresh Guid is used for each call, so identical ToastData shown twice gives two separate
    /// toasts.
    /// </summary>
    private ConcurrentDictionary<Guid, ToastItem> Items { get; set; } = new ();
    
    protected override void OnInitialized()
    {
        ToastService.OnShow += OnShow;
        
        base.OnInitialized();
    }
    
    private async void OnShow(ToastData data)
    {
        var id = Guid.NewGuid();
        var item = new ToastItem(data);

        Items[id] = item;
        StateHasChanged();
        
        // The item is first rendered with no class and gets "active" 50 ms later, so the element
        // is already in the page when its class changes.
        await Task.Delay(50);

        item.ClassName = "active";
        StateHasChanged();
        
        await Task.Delay(data.Time);

        // After data.Time the class is cleared, and the item stays rendered 400 ms longer before
        // it is removed.
        item.ClassName = string.Empty;
        StateHasChanged();
        
        await Task.Delay(400);
        
        Items.TryRemove(id, out _);
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "snackbar-container");
        builder.AddAttribute(2, CssScope);

        // Sorted by Created rather than dictionary order, which ConcurrentDictionary does not
        // define, so a later toast appears above earlier ones.
        foreach (var toast in Items.Values.OrderByDescending(e => e.Created))
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "item");
            builder.AddAttribute(5, CssScope);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "snackbar " + toast.ClassName);
            builder.AddAttribute(8, CssScope);

            if (toast.Data.Icon != null)
            {
                builder.OpenElement(9, "span");
                builder.AddAttribute(10, "class", "material-icons icon");
                builder.AddAttribute(11, "translate", "no");
                builder.AddAttribute(12, CssScope);
                builder.AddContent(13, toast.Data.Icon);
                builder.CloseElement();
            }

            builder.OpenElement(14, "span");
            builder.AddAttribute(15, "class", "text b-text-shrink");
            builder.AddAttribute(16, CssScope);
            builder.AddContent(17, toast.Data.Text);
            builder.CloseElement();

            // The link renders only when both LinkText and LinkUrl are set.
            if (toast.Data.LinkText != null && toast.Data.LinkUrl != null)
            {
                builder.OpenElement(18, "a");
                builder.AddAttribute(19, "class", "b-link link");
                builder.AddAttribute(20, "href", toast.Data.LinkUrl);
                builder.AddAttribute(21, CssScope);
                builder.AddContent(22, toast.Data.LinkText);
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Data and Created (in UTC) are fixed when the item is built, while ClassName changes during
    /// the OnShow sequence.
    /// </summary>
    private class ToastItem
    {
        public string? ClassName { get; set; }
        
        public ToastData Data { get; }
    
        public DateTime Created { get; }

        public ToastItem(ToastData data)
        {
            Data = data;
            Created = DateTime.UtcNow;
        }
    }

    public void Dispose()
    {
        ToastService.OnShow -= OnShow;
    }
}
