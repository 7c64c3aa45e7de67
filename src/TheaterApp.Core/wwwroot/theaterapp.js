// Browser functions that the TheaterApp.Core components call through JS interop. Both host pages
// load this script.
(function () {
    let networkWatcher = null;
    let dataStore = null;

    window.readNetworkState = () => navigator.onLine;

    window.getTheme = () => window.matchMedia('(prefers-color-scheme: dark)').matches ? 'Dark' : 'Light';

    // Only the page on screen is told of network changes; the previous page's reference is let go.
    window.watchNetworkState = reference => {
        networkWatcher?.dispose();
        networkWatcher = reference;
        return navigator.onLine;
    };

    for (const state of ['online', 'offline']) {
        window.addEventListener(state, () => networkWatcher?.invokeMethodAsync('OnNetworkStateChanged', state === 'online'));
    }

    window.passInstanceOfDataStore = reference => {
        dataStore = reference;
    };

    // Messages from the framed venue page go to the data store as JSON strings.
    window.addEventListener('message', event => {
        const message = typeof event.data === 'string' ? event.data : JSON.stringify(event.data);
        dataStore?.invokeMethodAsync('ProcessMessageAsync', message);
    });

    window.postIFrameMessage = message => document.querySelector('iframe')?.contentWindow.postMessage(message, '*');

    window.scrollToFragment = id => document.getElementById(id)?.scrollIntoView();
})();
