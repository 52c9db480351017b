// The site's own script: what the views' scripts call.

// The popovers show the page's own forms and its data-URI photo, which Bootstrap's sanitizer would strip.
$.fn.popover.Constructor.DEFAULTS.sanitize = false;

$.fn.Disable = function () {
    return this.prop('disabled', true);
};

var Layout = {
    // Shows or hides the layout's loading indicator.
    Loading: function (show) {
        $('#layout-loading').toggle(show);
    }
};
