const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { startServer } = require('./server');

// The boxes in the order ChartPage adds them, so box i has the id G<i>.
const names = ['CHAIRMAN', 'CFO', 'CEO', 'FINANCIAL MANAGER 1', 'FINANCIAL MANAGER 2',
	'PROJECT MANAGER 1', 'PROJECT MANAGER 2', 'PROJECT LEADER 1', 'PROJECT LEADER 2',
	'TEAM MEMBER 1', 'TEAM MEMBER 2', 'TEAM MEMBER 3', 'TEAM MEMBER 4', 'TEAM MEMBER 5',
	'TEAM MEMBER 6'];

let server;
before(async () => { server = await startServer(); });
after(() => server && server.stop());

test('GET /ChartPage.aspx answers with the org chart as image/svg+xml', async () => {
	const res = await fetch(`${server.url}/ChartPage.aspx`);
	assert.strictEqual(res.status, 200);
	assert.match(res.headers.get('content-type'), /^image\/svg\+xml/);
	const body = await res.text();
	names.forEach((name, i) => {
		const box = body.match(new RegExp(`<svg id="G${i}" [\\s\\S]*?</svg>`));
		assert.ok(box, `box G${i}`);
		assert.match(box[0], new RegExp(`>${name}</tspan>`), `G${i} is ${name}`);
	});
});
