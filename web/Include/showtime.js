// Countdown of the product page: showtime(id, seconds, step) writes the time left into the element with that id
// as days, hours, minutes and seconds, takes step seconds off each second and stops at 0.
// ASCII only (the page loads it as gb2312): the Chinese units are written as \u escapes.
function showtime(id, seconds, step) {
    var el = document.getElementById(id);
    if (!el) return;
    if (seconds < 0) seconds = 0;
    el.innerHTML = Math.floor(seconds / 86400) + "\u5929" + Math.floor(seconds % 86400 / 3600) + "\u5c0f\u65f6"
        + Math.floor(seconds % 3600 / 60) + "\u5206" + seconds % 60 + "\u79d2";
    if (seconds > 0)
        setTimeout(function () { showtime(id, seconds - step, step); }, 1000);
}
