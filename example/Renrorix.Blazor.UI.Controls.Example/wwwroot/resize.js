// Forwards the window's size to the layout, which hands it to RenrorixUiEvents.Resize.
window.renrorixWatchResize = layout => {
    const report = () => layout.invokeMethodAsync('Resize', window.innerWidth, window.innerHeight);
    window.addEventListener('resize', report);
    report();
};
