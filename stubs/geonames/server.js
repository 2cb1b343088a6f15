// Stand-in for the geonames timezone web service (http://ws.geonames.org/timezone?lat=..&lng=..),
// which cannot be reached here. It answers /timezone with the same XML elements (countryCode,
// countryName, timezoneId): the zone from the coordinates with the npm package tz-lookup, the
// country from the zone with tzdata's zone.tab / zone1970.tab and iso3166.tab.
// A position no country's zone covers (open sea, where tz-lookup gives an Etc/GMT zone) gets the
// service's "no timezone information found" status instead, as geonames does.
//
// Usage: node server.js [port]   (or PORT=port node server.js; default 8080)
// It listens on 127.0.0.1. It also takes proxy-style requests with an absolute URI
// (GET http://ws.geonames.org/timezone?...), so a program can reach it through
// http_proxy=http://127.0.0.1:<port> without changing its URL.
'use strict';

const http = require('http');
const fs = require('fs');
const path = require('path');
const tzlookup = require('tz-lookup');

const ZONEINFO = process.env.ZONEINFO || '/usr/share/zoneinfo';

// Lines of a tzdata .tab file, split on tabs, comments dropped
function readTab(name) {
  const file = path.join(ZONEINFO, name);
  if (!fs.existsSync(file)) {
    return [];
  }
  return fs.readFileSync(file, 'utf8').split('\n')
    .filter((l) => l.trim() !== '' && !l.startsWith('#'))
    .map((l) => l.split('\t'));
}

// zone id -> country code: zone.tab names one country per zone; zone1970.tab fills in the rest
// with the first of its codes
const zoneCountry = new Map();
for (const [codes, , zone] of readTab('zone.tab')) {
  zoneCountry.set(zone, codes);
}
for (const [codes, , zone] of readTab('zone1970.tab')) {
  if (!zoneCountry.has(zone)) {
    zoneCountry.set(zone, codes.split(',')[0]);
  }
}
// country code -> country name
const countryName = new Map(readTab('iso3166.tab').map(([code, name]) => [code, name]));

function xmlEscape(s) {
  return String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;');
}

function status(message, value) {
  return `<geonames>\n<status message="${xmlEscape(message)}" value="${value}"/>\n</geonames>\n`;
}

function timezoneXml(query) {
  const lat = parseFloat(query.get('lat'));
  const lng = parseFloat(query.get('lng'));
  let zone;
  try {
    zone = tzlookup(lat, lng);
  } catch (e) {
    return status('invalid lat/lng', 14);
  }
  if (zone.startsWith('Etc/')) {
    return status('no timezone information found for lat/lng', 15);
  }
  const code = zoneCountry.get(zone) || '';
  return '<geonames>\n<timezone>\n' +
    `<countryCode>${xmlEscape(code)}</countryCode>\n` +
    `<countryName>${xmlEscape(countryName.get(code) || '')}</countryName>\n` +
    `<lat>${lat}</lat>\n<lng>${lng}</lng>\n` +
    `<timezoneId>${xmlEscape(zone)}</timezoneId>\n` +
    '</timezone>\n</geonames>\n';
}

const server = http.createServer((req, res) => {
  // An absolute URI (proxy request) keeps its own host; a plain path is taken relative to us
  const url = new URL(req.url, 'http://127.0.0.1');
  if (req.method !== 'GET' || url.pathname !== '/timezone') {
    res.writeHead(404, { 'Content-Type': 'text/plain' });
    res.end('not found\n');
    return;
  }
  res.writeHead(200, { 'Content-Type': 'text/xml; charset=UTF-8' });
  res.end('<?xml version="1.0" encoding="UTF-8" standalone="no"?>\n' + timezoneXml(url.searchParams));
});

const port = parseInt(process.argv[2] || process.env.PORT || '8080', 10);
server.listen(port, '127.0.0.1', () => {
  console.log(`geonames timezone stand-in listening on http://127.0.0.1:${port}`);
});
