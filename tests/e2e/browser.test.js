const { test, before, after, beforeEach } = require('node:test');
const assert = require('node:assert');
const { chromium } = require('playwright-core');
const { startServer } = require('./server');

let server, browser, page;
const pageErrors = [];

before(async () => {
	server = await startServer();
	browser = await chromium.launch({
		executablePath: '/usr/bin/chromium',
		args: ['--headless', '--no-sandbox', '--disable-gpu', '--disable-quic', '--no-first-run',
			'--disable-background-networking', '--disable-component-update', '--disable-sync'],
	});
	page = await browser.newPage({ viewport: { width: 1200, height: 900 } });
	page.on('pageerror', (error) => pageErrors.push(error.message));
});
after(async () => {
	if (browser) await browser.close();
	if (server) await server.stop();
});
beforeEach(() => page.goto(`${server.url}/ChartPage.aspx`));

// The graph's translate and scale, and the chart's bounds in view units.
function view() {
	return page.evaluate(() => {
		const m = document.getElementById('graph').getAttribute('transform')
			.match(/^translate\(([-\d.e]+),([-\d.e]+)\) scale\(([-\d.e]+)\)$/);
		const [x, y, s] = m.slice(1).map(Number);
		return { x, y, s, left: x + s * iLeftmostX, right: x + s * iRightmostX,
			top: y + s * iTopmostY, bottom: y + s * iBottommostY };
	});
}
const button = (call) => page.click(`[onmousedown*="${call}"]`);
const near = (actual, expected, what) => assert.ok(Math.abs(actual - expected) < 1e-3, `${what}: ${actual} is not ${expected}`);
const visibility = (id) => page.evaluate((id) => getComputedStyle(document.getElementById(id)).visibility, id);

test('the chart is fitted into the view on load', async () => {
	const v = await view();
	assert.notStrictEqual(v.s, 2.3);
	assert.ok(v.left >= -1e-6 && v.right <= 1000 + 1e-6 && v.top >= -1e-6 && v.bottom <= 1000 + 1e-6, JSON.stringify(v));
});

test('Fit to Screen fills the view with the chart, centred', async () => {
	await button('ZoomIn');
	await button('PanSvg(0,136)');
	await button('FitToScreen');
	const v = await view();
	near(Math.max(v.right - v.left, v.bottom - v.top), 1000, 'larger side');
	near((v.left + v.right) / 2, 500, 'centre x');
	near((v.top + v.bottom) / 2, 500, 'centre y');
});

test('Center Screen centres the chart and keeps the scale', async () => {
	await button('ZoomIn');
	await button('PanSvg(-136,0)');
	const before = await view();
	await button('CenterScreen');
	const v = await view();
	near(v.s, before.s, 'scale');
	near((v.left + v.right) / 2, 500, 'centre x');
	near((v.top + v.bottom) / 2, 500, 'centre y');
});

test('Zoom In and Zoom Out scale by 1.1 about the middle of the view', async () => {
	await button('PanSvg(0,-136)');
	const before = await view();
	for (const [call, factor] of [['ZoomIn', 1.1], ['ZoomOut', 1 / 1.1]]) {
		const start = await view();
		await button(call);
		const v = await view();
		near(v.s, start.s * factor, `${call} scale`);
		near((500 - v.x) / v.s, (500 - before.x) / before.s, `${call} middle x`);
		near((500 - v.y) / v.s, (500 - before.y) / before.s, `${call} middle y`);
	}
});

test('the arrows pan the chart by 136 view units', async () => {
	const before = await view();
	await button('PanSvg(0,136)');
	await button('PanSvg(-136,0)');
	const v = await view();
	near(v.x, before.x - 136, 'x');
	near(v.y, before.y + 136, 'y');
});

test('dragging the chart moves it by the pointer travel', async () => {
	const before = await view();
	const pixelsPerUnit = await page.evaluate(() => document.documentElement.getScreenCTM().a);
	const box = await page.locator('[id="G3"] rect').first().boundingBox();
	await page.mouse.move(box.x + 5, box.y + 5);
	await page.mouse.down();
	await page.mouse.move(box.x + 65, box.y + 35, { steps: 5 });
	await page.mouse.up();
	const v = await view();
	near(v.x, before.x + 60 / pixelsPerUnit, 'x');
	near(v.y, before.y + 30 / pixelsPerUnit, 'y');
});

test('the -/+ marker collapses and expands a branch', async () => {
	const branch = ['G9', 'G10', 'G11', 'G9L1', 'G9L2', 'G9L3', 'G10L1', 'G11L3'];
	await page.click('[id="2MKG7"]');
	for (const id of branch) assert.strictEqual(await visibility(id), 'hidden', id);
	assert.strictEqual(await visibility('1MKG7'), 'visible');
	assert.strictEqual(await visibility('2MKG7'), 'hidden');

	await page.click('[id="1MKG7"]');
	for (const id of branch) assert.strictEqual(await visibility(id), 'visible', id);
	assert.strictEqual(await visibility('2MKG7'), 'visible');

	await page.click('[id="2MKG2"]');
	for (const id of ['G7', '1MKG7', '2MKG7', 'G9']) assert.strictEqual(await visibility(id), 'hidden', id);
});

test('hovering a box shows its detail popup, leaving hides it', async () => {
	assert.strictEqual(await visibility('POPUPG3'), 'hidden');
	await page.hover('[id="G3"] tspan');
	assert.strictEqual(await visibility('POPUPG3'), 'visible');
	await page.mouse.move(5, 890);
	assert.strictEqual(await visibility('POPUPG3'), 'hidden');
});

test('no page error is raised', () => {
	assert.deepStrictEqual(pageErrors, []);
});
